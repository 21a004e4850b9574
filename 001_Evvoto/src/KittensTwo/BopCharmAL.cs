/*
 * A bop attack that, after the damage, rolls against the caster's secondary chance and on success
 * charms the enemy with a particle and sound. A failed roll adds nothing.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BopCharmAL : BopAttackAL
	{
		public BopCharmAL()
		{
			
		}

		
		protected override void PerformHit()
		{
			if(Random.Range(0, 100) < Kitten.SecondaryChanceFor(EnemyKitten))
			{
				ParticleControl particle = CreateControlledParticle("Debuff Charm");
				particle.SetPosition(EnemyView.OriginalPos);
				particle.Play();
				EnemyKitten.AddEffect(new CharmBE(EnemyKitten, 1u));
				SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_CHARM);
			}
		}
	}
}
