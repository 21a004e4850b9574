/*
 * Tail flip whose hit deals a magical attack at SecondaryMultiplier to the enemy, plays the hit
 * sound and effects, turns the enemy toward the attacker, then runs PerformHit before starting
 * TrailEndDelay.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
	/// Kitten's tailflip
    /// 
    /// Inherits from tailflip attack
    /// Damages the current kitten
	/// </summary>
    public class TailFlipSacrificeAL : TailFlipAttackAL
    {
        public override void TailFlipAttackAL_Hit ()
        {
            // Deal magic damage to target
            
			EnemyView.HitAnimationType = HitAnimationType.Default;

			Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.SecondaryMultiplier, true, true);
			
			PlayHitSoundAndFX();
            
            EnemyView.LookAt(transform.position);
			
			PerformHit();	
			
            StartCoroutine(TrailEndDelay());    
        }

		protected override void PerformHit ()
		{
			// The caster glows red and gets the HP debuff sound and particle before the
			// self-damage below.
			KittenView.Glow(GlowColour.RED, 0.75f);
			SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_HP);

			var particle = CreateControlledParticle("Debuff HP");
			particle.SetPosition(KittenView.Position);
			particle.Play();

			// The self-damage is 15% of the caster's TotalHitPoints truncated to uint, so 200
			// becomes 30.
			Kitten.Hit((uint)((float)Kitten.TotalHitPoints * 0.15f));
		}    
    }
}
