/*
 * Timed defense modifiers over both physical and magical defense. The debuff negates the amount.
 * MagicDefenseBuffBE and PhysicalDefenseBuffBE narrow ShouldFilter to a single defense kind.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class DefenseBuffBE : TimedBattleEffect
	{
        public DefenseBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout)
		{
			this.StatModifier = ammount;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);

			return Stat.StatType == StatType.MagicalDefense || Stat.StatType == StatType.PhysicalDefense;
		}

		public override string GetIconPrefabPath ()
		{
			return "DEF UP";
		}
		#endregion
	}

	public class DefenseDeBuffBE : DefenseBuffBE
	{
        /// <summary>
        /// Amount 12 becomes StatModifier -12.
        /// </summary>
        public DefenseDeBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout, -ammount)
		{
		}

		public override string GetIconPrefabPath ()
		{
			return "DEF DOWN";
		}
	}
}
