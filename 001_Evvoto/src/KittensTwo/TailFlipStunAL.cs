using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
	/// Kitten's tailflip
    /// 
    /// Inherits from tailflip attack
    /// Stuns the opponent
	/// </summary>
    public class TailFlipStunAL : TailFlipAttackAL
    {
		protected override void PerformHit ()
		{
			// The stun chance comes from the caster against this enemy and is compared with a roll
			// of 0 to 99.
			var secondaryChance = Kitten.SecondaryChanceFor(EnemyKitten);
			var randChance = Random.Range(0, 100);
            
			// Stun the opponent if there is a success
            
			if (randChance < secondaryChance)
			{
				// One-turn stun; the particle and sound play only on success.
				EnemyKitten.AddEffect(new StunBE(EnemyKitten, 1));

				var particle = CreateControlledParticle("Debuff Stun");
				particle.SetPosition(EnemyView.OriginalPos);
				particle.Play();

                SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_STUN);
			}
		}
    }
}
