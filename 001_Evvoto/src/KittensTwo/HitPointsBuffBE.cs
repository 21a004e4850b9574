/*
 * Untimed hit-point effects. The buff claims HitPoints stats and on Execute heals by its amount.
 * The debuff stores the negated amount and on Execute hits by it instead.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class HitPointsBuffBE : BattleKittenEffect
	{
        public HitPointsBuffBE(IBattleKitten kitten, int ammount) : base(kitten)
		{
			this.StatModifier = ammount;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			return Stat.StatType == StatType.HitPoints;
		}

		public override void Execute ()
		{
			// The uint cast below needs a non-negative amount.
			BFDebug.Assert(this.StatModifier >= 0);
			this.BattleKitten.Heal((uint)this.StatModifier);
		}

		public override string GetIconPrefabPath ()
		{
			return "HP UP";
		}
		#endregion
	}

	public class HitPointsDeBuffBE : HitPointsBuffBE
	{
        /// <summary>
        /// Amount negated, so a positive amount lowers the total hit points and hits for it.
        /// </summary>
        public HitPointsDeBuffBE(IBattleKitten kitten, int ammount) : base(kitten, -ammount)
		{
		}

		public override void Execute ()
		{
			// Negating again restores the positive amount: 30 is stored as -30 and hits for 30.
			// The base Execute and its assert are not run.
			this.BattleKitten.Hit((uint)-this.StatModifier);
		}

		public override string GetIconPrefabPath ()
		{
            return "HP DOWN";
		}
	}
}
