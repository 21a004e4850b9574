/*
 * Timed immunity derived from DefenseBuffBE with amount 100. Its Filter override sets both
 * physical and magical defense stats to 100 outright.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ImmunityBE : DefenseBuffBE
	{
        public ImmunityBE(IBattleKitten kitten, uint timeout) : base(kitten, timeout, 100)
		{
		}

		#region implemented abstract members of BattleKittenEffect

		public override void Filter (IStat aStat)
		{
			BFDebug.AssertNotNull (aStat);
			if (aStat.StatType == StatType.MagicalDefense || aStat.StatType == StatType.PhysicalDefense)
			{
				aStat.Value = 100;
			}
		}

        public override string GetIconPrefabPath ()
        {
            return "Immunity";
        }

		#endregion
	}
}
