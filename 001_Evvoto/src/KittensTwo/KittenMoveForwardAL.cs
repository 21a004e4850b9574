/*
 * Advances a kitten to the next wave. It shifts the stored home position and enemy centre forward
 * by the wave distance. If the kitten is on screen, it then tweens the kitten there over 1.5 s
 * with the dash animation.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class KittenMoveForwardAL : KittenAnimationLogic
	{
		public KittenMoveForwardAL()
		{

		}

		public override void Run()
		{
			base.Run();
			SetNextWavePosition();
			
			// Off-screen kittens receive only the new positions and are not moved here.
			if(KittenView.IsOffScreen == false)
			{
				StartCoroutine(Move());
			}
		}
		
		void RunDashAnimation()
		{
			Animator.CrossFade("Dash", 0.25f, -1, 0.00f);
		}

		void SetNextWavePosition()
		{
			float distanceToMoveFwd = Constants.Battle.DistanceToNextWave;
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Vector3 originalPosition = KittenView.OriginalPos + KittenView.FacingDirection * distanceToMoveFwd;
			// The enemy centre moves by the same offset as the home position.
			KittenView.EnemyCentre += KittenView.FacingDirection * distanceToMoveFwd;
			KittenView.OriginalPos = originalPosition;
		}
		
		IEnumerator Move()
		{
			RunDashAnimation();
			float movingTime = 1.5f;
			// The easeOutSine tween slows the kitten as it reaches the new home, and the wait
			// below lasts the same 1.5 s.
			LeanTween.move(gameObject, KittenView.OriginalPos, movingTime).tweenType = LeanTweenType.easeOutSine;
			KittenView.PlayDashAnim(movingTime);
			yield return new WaitForSeconds(movingTime);
			KittenView.PlayIdleAnim();
		}
	}

}
