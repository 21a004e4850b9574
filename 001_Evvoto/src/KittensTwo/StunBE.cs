/*
 * Timed stun: after each base tick it sets the kitten's AttackCooldown back to
 * Constants.Kitten.AttackCooldown, pinning the cooldown there while the effect is updated.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class StunBE : TimedBattleEffect
	{
        public StunBE(IBattleKitten kitten, uint timeout) : base(kitten, timeout)
		{
		}

        public override void UpdateTime ()
        {
            base.UpdateTime ();

            this.BattleKitten.AttackCooldown = Constants.Kitten.AttackCooldown;
        }

		public override string GetIconPrefabPath ()
		{
			return "Stun";
		}
		
	}
}
