/*
 * Performs a hopping bop attack. The base dashes linearly with a distance factor of 0.575 and zero
 * range. This class then hops up toward the enemy, deals damage when the hop ends, and hops 11.5
 * units back before returning to idle. Subclasses add effects through PerformHit and can change
 * the sound and effects through PlayHitSoundAndFX.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class BopAttackAL : MoveAndAttackAnimationLogic
	{
		public BopAttackAL()
		{

		}

		protected override float TargetDistanceDecimal
		{
			get { return 0.575f; }
		}
		
		protected override float MovingTime
		{
			get { return 0.4f; }
		}
		
		protected override float WaitingTime
		{
			get { return 0.4f; }
		}
		
		protected override float DashDustTime
		{
			get { return 0.4f; }
		}

		protected override float AttackRange
		{
			get { return 0.0f; }
		}
		
		protected override LeanTweenType MovementTween
		{
			get { return LeanTweenType.linear; }
		}

		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			// Each stage runs in its own coroutine so that it waits for the previous hop's
			// duration.
			StartCoroutine(HopAndBop());
		}
		
		IEnumerator HopAndBop()
		{
			float attackRange = 3.0f;
			float movingTime = 0.4f;
			
			Animator.CrossFade("Roll", 0.1f, -1, 0.0f);
			// The aim point uses range 3 and factor 1 and is lifted 6.5 units above the ground
			// destination.
			Vector3 p = KittenView.GetTargetDestination(attackRange, 1.0f, EnemyView) + Vector3.up * 6.5f;
			SoundPlayer.PlaySound(SoundIdentifier.BOUNCE);
			KittenView.Hop(p, 7.0f, movingTime);
			
			// Waiting the full hop time makes the damage land when the hop completes.
			yield return new WaitForSeconds(movingTime);
			BopHit();
			
			StartCoroutine(Rebound());
		}

		private void BopHit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoPhysicalAttackTo(EnemyKitten, HitDamageMultiplier, true);
			PlayHitSoundAndFX();
			EnemyView.LookAt(transform.position);
			// This hook runs after the damage, so subclass effects follow the physical hit.
			PerformHit();
		}

		protected virtual void PlayHitSoundAndFX()
		{
			SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT_COMIC);
			FXPool.PlayBasicHit(EnemyView);
		}

		protected virtual void PerformHit()
		{
		}

		protected float HitDamageMultiplier
		{
			get { return 1.0f; }
		}

		IEnumerator Rebound()
		{
			float movingTime = 0.4f;
			// The kitten backs off 11.5 units opposite its facing direction, and y is flattened to
			// 0 so it comes down from the raised bop point.
			Vector3 p = transform.position - KittenView.FacingDirection * 11.5f;
			p.y = 0.0f;
			KittenView.Hop(p, 7.0f, movingTime);
			
			yield return new WaitForSeconds(movingTime);
			Animator.CrossFade("Ready To Pounce", 0.05f, -1, 0.00f);
			StartCoroutine(ReturnToIdleDelay());
		}

		IEnumerator ReturnToIdleDelay()
		{
			// This short pause holds the ready pose before the 0.47 s hop home.
			yield return new WaitForSeconds(0.15f);
			StartCoroutine(ReturnToIdle(0.47f));
		}
	}
}
