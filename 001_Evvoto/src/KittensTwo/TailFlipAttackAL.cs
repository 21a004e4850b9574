/*
 * Runs a tail flip attack. After the dash, EndMoveAndAttack starts the animation and schedules the
 * hop home 0.9 s later. The public Start method begins the tail trail with a swing sound. The
 * public Hit method deals damage scaled by the secondary multiplier, runs the hooks, and ends the
 * trail 0.3 s later.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class TailFlipAttackAL : MoveAndAttackAnimationLogic
	{
		public TailFlipAttackAL()
		{
		}
		
		/// <summary>
		/// This is virtual, so subclasses can replace the whole hit sequence and not only the
		/// hooks.
		/// </summary>
		public virtual void TailFlipAttackAL_Hit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.SecondaryMultiplier, true);
			
			PlayHitSoundAndFX();
			EnemyView.LookAt(transform.position);
			PerformHit();
			StartCoroutine(TrailEndDelay());
		}
		
		public void TailFlipAttackAL_Start()
		{
			KittenView.StartTrail(TrailType.TAIL);
			SoundPlayer.PlaySound(SoundIdentifier.TAIL_SWING);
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
			// A 12-unit range makes the kitten stop further from the enemy than the other attacks
			// here.
			get { return 12.0f; }
		}
		
		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			Animator.CrossFade("Tail Flip", 0.15f, -1, 0.00f);
			StartCoroutine(TailFlipEndDelay());
		}
		
		/// <summary>
		/// This is protected so that a subclass overriding the hit can still end the trail.
		/// </summary>
		protected IEnumerator TrailEndDelay()
		{
			yield return new WaitForSeconds(0.3f);
			KittenView.EndTrail(TrailType.TAIL);
		}
		
		IEnumerator TailFlipEndDelay()
		{
			// The return is timed from the animation start, not from the hit.
			yield return new WaitForSeconds(0.9f);
			
			StartCoroutine(ReturnToIdle(0.47f));
		}
		
		protected virtual void PerformHit()
		{
		}
		
		protected virtual void PlayHitSoundAndFX()
		{
			SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT);
			FXPool.PlayBasicHit(EnemyView);
		}
	}
}
