/*
 * Plays a kitten's entrance. It dashes and hops to its original position over 0.6 s, then switches
 * to idle and plays a ground impact on landing.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	public class KittenIntroAL : KittenAnimationLogic
	{
		const string KDashAnim = "Dash";
		
		public KittenIntroAL()
		{

		}

		public override void Run()
		{
			base.Run();
			StartCoroutine(Move());
		}
		
		void RunDashAnimation()
		{
			Animator.CrossFade(KDashAnim, 0.25f, -1, 0.00f);
		}
		
		IEnumerator Move()
		{
			RunDashAnimation();
			float movingTime = 0.6f;
			Vector3 p = KittenView.OriginalPos;
			KittenView.Hop(p, 5.0f, movingTime);
			RunAnimation("Leap", 0.15f);
			
			// The wait matches the hop time, so the idle animation and the impact come on landing.
			yield return new WaitForSeconds(movingTime);
			KittenView.PlayIdleAnim();
			FXPool.PlayGroundImpact(transform.position);
		}
	}
}
