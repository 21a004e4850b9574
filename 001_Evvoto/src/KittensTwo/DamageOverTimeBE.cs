/*
 * Poison built on HealOverTimeBE's ten-tick timer: every tenth tick it hits the kitten for
 * StatModifier instead of healing, so amount 20 deals 20 per ten ticks.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class DamageOverTimeBE : HealOverTimeBE
	{
        public DamageOverTimeBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout, ammount)
		{
		}

		public override string GetIconPrefabPath ()
		{
			return "Poison";
		}

		public override void OnTimer ()
		{
			this.BattleKitten.Hit((uint)this.StatModifier);
		}
	}
}
