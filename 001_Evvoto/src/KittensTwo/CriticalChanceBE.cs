/*
 * Timed critical-chance modifiers: the buff stores a signed amount and claims only CriticalChance
 * stats, and the debuff negates the amount and changes the icon.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class CriticalBuffBE : TimedBattleEffect
	{
		public CriticalBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout)
		{
			this.StatModifier = ammount;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat stat)
		{
			BFDebug.AssertNotNull(stat);
			return stat.StatType == StatType.CriticalChance;
		}

		public override string GetIconPrefabPath ()
		{
			return "CRIT UP";
		}
		#endregion
	}

	public class CriticalDeBuffBE : CriticalBuffBE
	{
		/// <summary>
		/// E.g. amount 5 becomes StatModifier -5.
		/// </summary>
		public CriticalDeBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout, -ammount)
		{
		}

		public override string GetIconPrefabPath ()
		{
			return "CRIT DOWN";
		}
		
	}
}
