/*
 * Runs a charm ultimate against every enemy. Run picks a random enemy view and returns to idle if
 * there is none; otherwise it plays the charm clip and schedules its end at 1.4s. The charm event
 * makes the kitten meow and, after 0.2s, passes each enemy through DoActionOnKitten 0.165s apart.
 * There each target rolls separately to be charmed or shows a miss. The end clip restores the
 * normal expression, and the kitten idles 0.8s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class CharmAttackAL : KittenAnimationLogic
	{		
		public CharmAttackAL () 
		{
		}

		//
		// VARIABLES
		// 

		private List<ParticleControl> CharmEffect { get; set; }
		
		//
		// DO ACTION ON KITTEN
		//
		
		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			if (kitten == null)
			{
				return;
			}

			BattleKittenView view = ViewOfKitten(kitten);
			
			// Each target rolls against its own chance value, with a 0 to 99 result.
			if (UnityEngine.Random.Range(0, 100) < Kitten.UltimateChanceFor(kitten))
			{				
				// The int overload excludes 3, so the charm lasts 1 or 2 turns.
				int turns = UnityEngine.Random.Range(1, 3);
				kitten.AddEffect(new CharmBE(kitten, (uint)turns));
				
				view.LookAt(KittenView.OriginalPos);
				ParticleControl particleEffect = CreateControlledParticle("Debuff Charm");
				particleEffect.SetPosition(view.OriginalPos);
				particleEffect.Play();

				SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_CHARM);
			}
			else
			{
				BattleView.ShowMiss(view.Position);
			}
		}
		
		//
		// RUN
		//
		
		public override void Run ()
		{
			base.Run ();

			IBattleKitten target = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(target);
			// The enemy view only gates the attack; all enemies are charmed later regardless of
			// which was picked.
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				return;
			}
			
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Animator.CrossFade("Charm", 0.05f);

			StartCoroutine(CharmFinishWait());
		}
		
		//
		// ANIMATION EVENT TOUCHED
		//
		
		public void CharmAttackAL_Hop ()
		{
			SoundPlayer.PlaySound(SoundIdentifier.BOUNCE);
		}
		
		public void CharmAttackAL_Charm ()
		{
			StartCoroutine(CharmAllEnemiesWait());

			KittenView.SetExpression(ExpressionType.MEOW);
			SoundPlayer.PlaySound(SoundIdentifier.CAT_CUTE_MEOW);
		}
		
		//
		// COROUTINES
		// 
		
		private IEnumerator CharmFinishWait ()
		{
			yield return new WaitForSeconds(1.4f);
			Animator.CrossFade("Charm End", 0.05f);
			KittenView.SetExpression(ExpressionType.NORMAL);
			StartCoroutine(ReturnToIdleDelay());
		}
		
		private IEnumerator CharmAllEnemiesWait ()
		{
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(CallDoActionOnKittens(Kitten.AllEnemies, 0.165f));
		}

		private IEnumerator ReturnToIdleDelay ()
		{
			yield return new WaitForSeconds(0.8f);
			KittenView.PlayIdleAnim();
			KittenView.ReturnToIdle();
		}
	}
}
