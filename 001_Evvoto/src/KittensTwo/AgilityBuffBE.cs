/*
 * Timed agility modifiers: AgilityBuffBE stores a signed amount in StatModifier and claims only
 * Agility stats through ShouldFilter, while AgilityDeBuffBE negates the amount and swaps the icon.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class AgilityBuffBE : TimedBattleEffect
	{
        public AgilityBuffBE(IBattleKitten kitten, uint timeout, int amount) : base(kitten, timeout)
		{
			this.StatModifier = amount;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);
			return Stat.StatType == StatType.Agility;
		}

		public override string GetIconPrefabPath ()
		{
			return "AGI UP";
		}
		#endregion
		
	}

	public class AgilityDeBuffBE : AgilityBuffBE
	{
        /// <summary>
        /// The amount is negated before the base stores it, so amount 10 yields StatModifier -10.
        /// </summary>
        public AgilityDeBuffBE(IBattleKitten kitten, uint timeout, int amount) : base(kitten, timeout, -amount)
		{
		}

		public override string GetIconPrefabPath ()
		{
			return "AGI DOWN";
		}

	}
}
