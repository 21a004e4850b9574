/*
 * Timed sleep: after each base tick it sets the kitten's AttackCooldown back to
 * Constants.Kitten.AttackCooldown, pinning the cooldown there while the effect is updated.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class SleepBE : TimedBattleEffect
	{
        public SleepBE(IBattleKitten kitten, uint timeout) : base(kitten, timeout)
		{
		}


        public override void UpdateTime ()
        {
            base.UpdateTime ();

            this.BattleKitten.AttackCooldown = Constants.Kitten.AttackCooldown;
        }

		public override string GetIconPrefabPath ()
		{
			return "Sleep";
		}
	}
}
