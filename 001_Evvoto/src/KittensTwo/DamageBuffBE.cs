/*
 * Timed attack modifiers covering both physical and magical attack stats. DamageDeBuffBE passes
 * the negated amount, so amount 8 becomes StatModifier -8, and it only swaps the icon.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class DamageBuffBE : TimedBattleEffect
	{
		public DamageBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout)
		{
			this.StatModifier = ammount;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);

			// One effect covers both attack kinds at once.
			return Stat.StatType == StatType.MagicalAttack || Stat.StatType == StatType.PhysicalAttack;
		}
		public override string GetIconPrefabPath ()
		{
			return "DMG UP";
		}
		#endregion
	}

	public class DamageDeBuffBE : DamageBuffBE
	{
		public DamageDeBuffBE(IBattleKitten kitten, uint timeout, int amount) : base(kitten, timeout, -amount)
		{
		}

		public override string GetIconPrefabPath ()
		{
			return "DMG DOWN";
		}
	}
}
