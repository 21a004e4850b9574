/*
 * Runs a back-kick attack. The move-and-attack base dashes toward a random enemy, and
 * EndMoveAndAttack then blends into the kick animation. The public Kick method plays the swing
 * sound and a cheeky face. The public Hit method deals damage and, after a 0.5 s delay, restores
 * the face and hops the kitten home.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class BackKickAttackAL : MoveAndAttackAnimationLogic
	{
		public BackKickAttackAL()
		{

		}

		public void BackKickAttackAL_Kick()
		{
			SoundPlayer.PlaySound(SoundIdentifier.TAIL_SWING);
			KittenView.SetExpression(ExpressionType.CHEEKY);
		}

		public void BackKickAttackAL_Hit()
		{
			EnemyView.HitAnimationType = HitAnimationType.Default;
			// The multiplier is fixed at 1.0 instead of the caster's secondary multiplier.
			Kitten.DoPhysicalAttackTo(EnemyKitten, 1.0f, true);
			
			SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT_HEADBUTT);
			EnemyView.LookAt(transform.position);
			FXPool.PlayBasicHit(EnemyView);

			// The expression resets 0.5 s after the hit, and then the 0.47 s hop home begins.
			StartCoroutine(KickFinishDelay());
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
			get { return 7.75f; }
		}

		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack ();
			// The kick starts with a 0.05 s blend once the 0.25 s waiting time has passed.
			Animator.CrossFade("Back Kick", 0.05f, -1, 0.00f);
		}

		IEnumerator KickFinishDelay()
		{
			yield return new WaitForSeconds(0.5f);
			KittenView.SetExpression(ExpressionType.NORMAL);
			StartCoroutine(ReturnToIdle(0.47f));
		}
	}
}
