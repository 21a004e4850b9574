/*
 * Timed modifier that stores the leech amount in StatModifier, used as given without a sign
 * change, and claims only LifeStealing stats.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class LifeStealBE : TimedBattleEffect
	{
        public LifeStealBE(IBattleKitten kitten, uint timeout, int leech) : base(kitten, timeout)
		{
			this.StatModifier = leech;
		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);

			return Stat.StatType == StatType.LifeStealing;
		}

		public override string GetIconPrefabPath ()
		{
			return "Poison";
		}
		#endregion
	}
}
