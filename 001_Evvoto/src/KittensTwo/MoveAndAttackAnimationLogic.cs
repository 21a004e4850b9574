/*
 * Provides the shared flow for melee attacks. Run picks a random enemy, tweens the kitten toward
 * it, waits WaitingTime, and then calls EndMoveAndAttack, where subclasses start their attack
 * animation. The virtual timing, range and tween properties let each attack tune its approach.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class MoveAndAttackAnimationLogic : KittenAnimationLogic
	{
		public MoveAndAttackAnimationLogic()
		{

		}

		public override void Run()
		{
			base.Run();
			StartCoroutine(MoveAndAttack());
		}

		void MoveTowardsEnemy()
		{
			KittenView.PlayDashAnim(DashDustTime);
			SoundPlayer.PlaySound(SoundIdentifier.DASH);
			KittenView.LookAt(EnemyView.OriginalPos);

			// The destination is derived from AttackRange and TargetDistanceDecimal relative to
			// the enemy's view.
			Vector3 p = KittenView.GetTargetDestination(AttackRange, TargetDistanceDecimal, EnemyView);
			LeanTween.move(gameObject, p, MovingTime).tweenType = MovementTween;
		}

		protected IEnumerator MoveAndAttack()
		{
			PrepareMoveAndAttack();

			// No enemy view means no target, so the kitten returns to idle and EndMoveAndAttack
			// never runs.
			if(EnemyView == null)
			{
				KittenView.ReturnToIdle();
			}
			else
			{
				MoveTowardsEnemy();
				
				// WaitingTime can be shorter than MovingTime, for example 0.25 s against 0.6 s, so
				// the attack animation can begin before the dash tween ends.
				yield return new WaitForSeconds(WaitingTime);
				EndMoveAndAttack();
			}
		}
		
		protected virtual float WaitingTime
		{
			get { return 0.25f; }
		}
		
		protected virtual float TargetDistanceDecimal
		{
			get { return 1.0f; }
		}
		
		protected virtual float MovingTime
		{
			get { return 0.25f; }
		}
		
		protected virtual float DashDustTime
		{
			get { return 0.25f; }
		}

		protected virtual float AttackRange
		{
			get { return 0.25f; }
		}

		protected virtual LeanTweenType MovementTween
		{
			get { return LeanTweenType.easeOutSine; }
		}

		protected virtual void PrepareMoveAndAttack()
		{
			IBattleKitten kitten = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(kitten);
		}
		
		protected virtual void EndMoveAndAttack()
		{
		}
	}
}
