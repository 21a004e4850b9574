/*
 * Runs a dash-and-headbutt attack. The base moves toward a random enemy, and EndMoveAndAttack
 * blends into the headbutt and schedules the hop home 0.9 s later. The public Hit method deals
 * damage scaled by the secondary multiplier. PlayHitSoundAndFX and PerformHit are hooks that
 * subclasses can override.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class HeadbuttAttackAL : MoveAndAttackAnimationLogic
	{
		public HeadbuttAttackAL()
		{

		}

		public void HeadbuttAL_Hit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			// Unlike the back kick, damage here scales with the caster's secondary multiplier.
			Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.SecondaryMultiplier, true);

			PlayHitSoundAndFX();
			EnemyView.LookAt(transform.position);
			PerformHit();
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
			get { return 0.14f; }
		}
		
		protected override float DashDustTime
		{
			get { return 0.6f; }
		}

		protected override float AttackRange
		{
			get { return 7.7f; }
		}

		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			Animator.CrossFade("Headbutt", 0.325f, -1, 0.00f);
			StartCoroutine(AttackFinishWait());
		}
		
		IEnumerator AttackFinishWait()
		{
			// The return is timed from the animation start, not from when Hit runs.
			yield return new WaitForSeconds(0.9f);
			
			StartCoroutine(ReturnToIdle(0.47f));
		}

		protected virtual void PerformHit()
		{
		}

		protected virtual void PlayHitSoundAndFX()
		{
			SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT_HEADBUTT);
			FXPool.PlayBasicHit(EnemyView);
		}
	}
}
