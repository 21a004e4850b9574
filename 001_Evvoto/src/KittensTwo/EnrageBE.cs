/*
 * Enrage is a DamageBuffBE under another icon: its ShouldFilter override claims the same physical
 * and magical attack stats as the base, so only GetIconPrefabPath differs.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class EnrageBE : DamageBuffBE
	{
        public EnrageBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout, ammount)
		{
		}

		#region implemented abstract members of BattleKittenEffect
		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);

			return Stat.StatType == StatType.MagicalAttack || Stat.StatType == StatType.PhysicalAttack;
		}

		public override string GetIconPrefabPath ()
		{
			return "Enraged";
		}
		#endregion
		
	}
}
