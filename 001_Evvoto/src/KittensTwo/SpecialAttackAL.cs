using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Special Attack Animation logic: This is Kai's basic attack.
	/// </summary>
	public class SpecialAttackAL : KittenAnimationLogic
	{
		private const string KAttackAnim = "HeadButt";



		public override void Run()
		{
			base.Run();

			StartCoroutine(MoveAndHit());
		}



		// Animation triggers //
		public void KTSpecialAttackAL_Hit()
		{
			// Fixed 1.10 magical multiplier; called from the head-butt animation event, so damage
			// timing follows the clip.
			Kitten.DoMagicalAttackTo(EnemyKitten, 1.10f, true, false);
		}



		// Animation triggers //
		public void KTSpecialAttackAL_Finish()
		{
			// Also an animation event; the kitten only returns to idle if the clip reaches this
			// event.
			StartCoroutine(ReturnToIdle(0.5f));
		}



		private void RunAttackAnimation()
		{
			BFDebug.Trace();

			Animator.CrossFade(KAttackAnim, 0.25f);
		}



		private System.Collections.IEnumerator MoveAndHit()
		{
			BFDebug.Trace();
			IBattleKitten enemy = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemy);
			
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				yield break;
			}

			//calculate destination
			Vector3 p = EnemyView.transform.position;
			// Stops 12 units in front of the enemy, along the enemy's own forward, instead of at
			// its position.
			p += EnemyView.transform.forward * 12f;

			//move
			float movingTime = 0.5f;
			LeanTween.move(gameObject, p, movingTime).tweenType = LeanTweenType.easeOutExpo;

			//wait for tween to be completed
			yield return new WaitForSeconds(movingTime);
			
			//do attack animation
			RunAttackAnimation();
		}
	}
}
