/*
 * Runs a claw swipe attack. After the dash, EndMoveAndAttack blends into the swipe and starts the
 * claw trail 0.1 s later. The public Hit method deals full damage, plays the swipe sound and
 * effects, runs the PerformHit hook, and ends the trail 0.2 s later. The public Finish method
 * starts the hop home.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class SwipeAttackAL : MoveAndAttackAnimationLogic
	{
		public SwipeAttackAL()
		{

		}

		public void SwipeAL_Hit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoPhysicalAttackTo(EnemyKitten, HitDamageMultiplier, true);
			
			PlayHitSoundAndFX();
			EnemyView.LookAt(transform.position);

			PerformHit();	
			StartCoroutine(TrailEndDelay());
		}
		
		public void SwipeAL_Finish()
		{
			// The hop home is started by this method rather than by a timer in this class.
			StartCoroutine(ReturnToIdle(0.47f));
		}
		
		IEnumerator TrailStartDelay()
		{
			yield return new WaitForSeconds(0.1f);
			KittenView.StartTrail(TrailType.CLAW_RIGHT);
		}
		
		IEnumerator TrailEndDelay()
		{
			yield return new WaitForSeconds(0.2f);
			KittenView.EndTrail(TrailType.CLAW_RIGHT);
		}

		protected override float AttackRange
		{
			// The other timings keep the base defaults, so the 0.25 s wait means the swipe begins
			// well before the 0.6 s move ends.
			get { return 4.0f; }
		}
		
		protected override float MovingTime
		{
			get { return 0.6f; }
		}

		protected virtual SoundIdentifier SwipeSound
		{
			// This is virtual so subclasses can change the hit sound while keeping the rest of
			// PlayHitSoundAndFX.
			get { return SoundIdentifier.ATTACK_HIT_SLASH; }
		}

		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			Animator.CrossFade("Swipe", 0.45f, -1, 0.00f);
			StartCoroutine(TrailStartDelay());
		}

		protected virtual void PerformHit()
		{
		}

		protected virtual void PlayHitSoundAndFX()
		{
			SoundPlayer.PlaySound(SwipeSound);
			FXPool.PlayBasicHit(EnemyView);
		}

		protected float HitDamageMultiplier
		{
			get { return 1.0f; }
		}
	}
}
