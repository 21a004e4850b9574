/*
 * Runs a self-buff ultimate. Run dims the stage, plays a catnip particle at the kitten and starts
 * the cast clip. That clip's event calls Enrage, which makes the kitten glow red, plays the buff
 * particle and sound, and adds an enrage effect lasting 3 turns. It then lightens the stage, and
 * the kitten returns to idle 0.7s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class CatnipCrazeAttackAL : KittenAnimationLogic
	{		
		public CatnipCrazeAttackAL () 
		{
		}
		
		//
		// RUN
		//
		
		public override void Run ()
		{
			base.Run ();
			
			BattleView.DarkenStage(0.5f);

			ParticleControl particleEffect = CreateControlledParticle("Catnip");
			particleEffect.SetPosition(KittenView.OriginalPos);
			particleEffect.Play();

			RunAnimation("Cast On Self Ultimate", 0.05f);
		}
		
		//
		// ANIMATION EVENT TOUCHED
		//
		
		public void CastOnSelf_Ultimate ()
		{
			Enrage();
		}

		//
		// ENRAGE
		//

		private void Enrage ()
		{
			KittenView.Glow(GlowColour.RED, 1f);

			ParticleControl particleEffect = CreateControlledParticle("Buff Power 2");
			particleEffect.SetPosition(KittenView.OriginalPos);
			particleEffect.Play();

			SoundPlayer.PlaySound(SoundIdentifier.BUFF_POWER_2);

			// The bonus is the attack times the ultimate multiplier, truncated by the int cast;
			// e.g. 45 × 0.5 = 22.5 gives 22.
			int bonusPhysicalAttack = (int)((float)Kitten.PhysicalAttack * Kitten.UltimateMultiplier);
			Kitten.AddEffect(new EnrageBE(Kitten, 3u, bonusPhysicalAttack));
			
			StartCoroutine(ReturnToIdleDelay());
			BattleView.LightenStage(0.65f);
		}
		
		//
		// COROUTINES
		// 

		private IEnumerator ReturnToIdleDelay ()
		{
			yield return new WaitForSeconds(0.7f);
			KittenView.ReturnToIdle();
		}
	}
}
