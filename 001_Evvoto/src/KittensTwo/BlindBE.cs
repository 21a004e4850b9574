/*
 * Timed blind that carries a large negative StatModifier and claims physical or magical attack
 * stats.
 */
using UnityEngine;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
	public class BlindBE : TimedBattleEffect
	{
        public BlindBE(IBattleKitten kitten, uint timeout) : base(kitten, timeout)
		{
			this.StatModifier = -9999999;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);
			// Rolled per call: Range(0, 100) yields 0 to 99 and values 0 to 49 pass, so each check
			// succeeds half the time.
			return (Stat.StatType== StatType.PhysicalAttack || Stat.StatType == StatType.MagicalAttack) && Random.Range(0,100) < 50;
		}

		public override string GetIconPrefabPath ()
		{
			return "Blind";
		}
		#endregion
		
	}
}
