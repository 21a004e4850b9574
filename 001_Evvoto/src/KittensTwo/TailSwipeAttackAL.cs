/*
 * Runs a tail swipe attack in which all post-dash timing is driven from EndMoveAndAttack. Three
 * coroutines start the tail trail at 0.25 s, end it at 0.7 s, and begin the hop home at 0.8 s
 * after the animation starts. The public Swing and Hit methods play the swing sound and apply
 * full-strength damage with hit effects.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class TailSwipeAttackAL : MoveAndAttackAnimationLogic
	{
		public TailSwipeAttackAL()
		{

		}

		public void TailSwipeAL_Swing()
		{
			SoundPlayer.PlaySound(SoundIdentifier.TAIL_SWING);
		}
		
		public void TailSwipeAL_Hit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			// The multiplier is fixed at 1.0, and this attack has no subclass hooks.
			Kitten.DoPhysicalAttackTo(EnemyKitten, 1.0f, true);
			
			SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT);
			EnemyView.LookAt(transform.position);
			FXPool.PlayBasicHit(EnemyView);
		}

		protected override float TargetDistanceDecimal
		{
			get { return 1.0f; }
		}
		
		protected override float MovingTime
		{
			get { return 0.6f; }
		}
		
		protected override float WaitingTime
		{
			get { return 0.25f; }
		}
		
		protected override float DashDustTime
		{
			get { return 0.6f; }
		}

		protected override float AttackRange
		{
			get { return 8.7f; }
		}

		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			Animator.CrossFade("Tail Swipe", 0.25f, -1, 0.00f);
			// All three timers start together, so their delays are measured from the same moment.
			StartCoroutine(AttackFinishWait());
			StartCoroutine(TrailStartDelay());
			StartCoroutine(TrailEndDelay());
		}

		IEnumerator TrailStartDelay()
		{
			yield return new WaitForSeconds(0.25f);
			KittenView.StartTrail(TrailType.TAIL);
		}

		IEnumerator TrailEndDelay()
		{
			yield return new WaitForSeconds(0.7f);
			KittenView.EndTrail(TrailType.TAIL);
		}

		IEnumerator AttackFinishWait()
		{
			// The hop home starts 0.1 s after the trail ends.
			yield return new WaitForSeconds(0.8f);

			StartCoroutine(ReturnToIdle(0.47f));
		}
	}
}
