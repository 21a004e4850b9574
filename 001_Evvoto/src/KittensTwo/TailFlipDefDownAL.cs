using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
	/// Kitten's tailflip
    /// 
    /// Inherits from tailflip attack
    /// Lowers the defence of the enemy
	/// </summary>
    public class TailFlipDefDownAL : TailFlipAttackAL
    {
        /// <summary>
        /// Replaces the base hit with magic damage, then rolls the defence debuff.
        /// </summary>
        public override void TailFlipAttackAL_Hit ()
        {
            // Deal magic damage to target and lower their defences
			
			EnemyView.HitAnimationType = HitAnimationType.Default;
            
            Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.SecondaryMultiplier, true, true);
			
			PlayHitSoundAndFX();
            
            EnemyView.LookAt(transform.position);
			
			// Runs after the damage, so the debuff does not affect this hit.
			PerformHit();	
			
            // Ends the trail after the hit, as the base hit flow does.
            StartCoroutine(TrailEndDelay());    
        }

		protected override void PerformHit ()
		{
			var randChance = Random.Range(0, 100);
			// Values 0 to 24 of 0 to 99 give a 25 percent chance.
			if (randChance < 25)
			{
				// Fixed 100-point defence debuff lasting two turns.
				EnemyKitten.AddEffect(new DefenseDeBuffBE(EnemyKitten, 2, 100));

				var particle = CreateControlledParticle("Debuff Defence");
				particle.SetPosition(EnemyView.OriginalPos);
				particle.Play();
                
                SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_DEF);
			}
		}
    }
}
