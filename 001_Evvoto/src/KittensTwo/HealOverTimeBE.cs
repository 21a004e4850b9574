/*
 * Regeneration on top of TimedBattleEffect: a second counter fires OnTimer every ten ticks,
 * healing by StatModifier.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class HealOverTimeBE : TimedBattleEffect
	{
        public HealOverTimeBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout)
		{
			this.StatModifier = ammount;
			this.Timer = 10;
		}

		private uint Timer { get; set; }

		public override void UpdateTime ()
		{
			// The base tick runs first, so on the tick where the timeout ends, the heal step still
			// follows in the same call.
			base.UpdateTime ();

			this.Timer -= 1;

			if (this.Timer == 0)
			{
				this.Timer = 10;
				this.OnTimer();
			}
		}

		public virtual void OnTimer() 
		{
			this.BattleKitten.Heal((uint)this.StatModifier);
		}

		public override string GetIconPrefabPath ()
		{
			return "Regen";
		}
	}
}
