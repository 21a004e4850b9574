/*
 * Runs an ultimate that claps two slices of bread onto one random enemy. Run aims the caster,
 * highlights it, darkens the stage and spawns both slices hidden. The Cast_Ultimate animation
 * event starts a chain of coroutines. The slices appear beside the enemy and blink, fly in to clap
 * it, and the clap deals a magical attack and stuns. Finally they blink out and are destroyed, and
 * the caster returns to idle. The two slices are built the same way, except that the right one is
 * mirrored.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Sandwich attack: Billie's Ultimate.
	/// </summary>
	public class SandwichAttackAL : KittenAnimationLogic
	{
		private const string BreadMeshStr = "SliceOfBread";
		/// <summary>
		/// Height above the enemy's original position for both slices, used at their appearance and
		/// at the clap alike.
		/// </summary>
		private const float BreadGroundOffset = 5.75f;
		private const string BreadAnimationFly = "Fly";
		private const string BreadAnimationSlam = "Slam";



		private GameObject BreadLeft{ get; set; }
		private GameObject BreadRight{ get; set; }
		private MeshDefinition BreadMeshLeft{ get; set; }
		private MeshDefinition BreadMeshRight{ get; set; }



		public override void Run()
		{
			base.Run();

			IBattleKitten enemy = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemy);
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				return;
			}
			
			KittenView.LookAt(EnemyView.OriginalPos);
			Animator.CrossFade("Cast Ultimate", 0.15f);

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);
			CreateSlicesOfBread();
		}



		// Animation triggers //
		public void Cast_Ultimate()
		{
			StartCoroutine(BreadAppear());
		}
		//------------------------------- //



		private void CreateSlicesOfBread()
		{
			BreadLeft = InstantiateBread();
			BreadMeshLeft = SetupBreadMesh(BreadLeft);
			
			BreadRight = InstantiateBread();
			BreadMeshRight = SetupBreadMesh(BreadRight);

			// Negating the z scale mirrors the right slice, so that after the 90° yaw from
			// InstantiateBread the two slices face each other.
			BreadRight.transform.localScale = new Vector3(BreadRight.transform.localScale.x, BreadRight.transform.localScale.y, BreadRight.transform.localScale.z * -1);
		}



		private GameObject InstantiateBread()
		{
			GameObject bread = CreateEffect("Slice Of Bread");
			bread.transform.localEulerAngles = new Vector3(0, 90f, 0);
			return bread;
		}



		private MeshDefinition SetupBreadMesh(GameObject bread)
		{
			Renderer breadRenderer = GetMeshRenderer(BreadMeshStr, bread.transform);
			MeshDefinition breadMesh = new MeshDefinition(breadRenderer, GetEffectTexture("Slice Of Bread"), MeshMaterialType.TOON_OPAQUE);
			breadMesh.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);
			// Kept invisible until BreadAppear has moved the slices beside the enemy, so they are
			// not seen at their spawn position during the cast.
			breadMesh.IsVisible = false;
			return breadMesh;
		}



		private System.Collections.IEnumerator BreadAppear()
		{
			float breadSidewaysOffset = 7f;
			// The slices start 7 units on either side of the enemy, along its RightDirection, and
			// 5.75 units up.
			BreadLeft.transform.position = EnemyView.OriginalPos + EnemyView.RightDirection * breadSidewaysOffset + Vector3.up * BreadGroundOffset;
			BreadRight.transform.position = EnemyView.OriginalPos + EnemyView.RightDirection * -breadSidewaysOffset + Vector3.up * BreadGroundOffset;
			BreadMeshLeft.IsVisible = true;
			BreadMeshRight.IsVisible = true;
			SoundPlayer.PlaySound(SoundIdentifier.TRANSFORM_2);

			// Each slice gets its own BlinkFX with 4 blinks; the components live on the bread
			// objects and are destroyed with them.
			BlinkBread(BreadLeft, BreadMeshLeft, 4);
			BlinkBread(BreadRight, BreadMeshRight, 4);

			yield return new WaitForSeconds(0.5f);
			StartCoroutine(BreadFlyIntoEnemy());
		}



		private System.Collections.IEnumerator BreadFlyIntoEnemy()
		{
			float movingTime = 0.1f;
			// Moving from 7 to 1.4 units out, each slice travels 5.6 units in 0.1 s, leaving a
			// 2.8-unit gap around the enemy.
			float breadSidewaysOffset = 1.4f;

			Vector3 breadLeftDestination = EnemyView.OriginalPos + EnemyView.RightDirection * breadSidewaysOffset + Vector3.up * BreadGroundOffset;
			Vector3 breadRightDestination = EnemyView.OriginalPos + EnemyView.RightDirection * -breadSidewaysOffset + Vector3.up * BreadGroundOffset;
			
			LeanTween.move(BreadLeft, breadLeftDestination, movingTime).tweenType = LeanTweenType.linear; 
			LeanTween.move(BreadRight, breadRightDestination, movingTime).tweenType = LeanTweenType.linear; 

			PlayBreadAnimation(BreadLeft, BreadAnimationFly, 0.15f);
			PlayBreadAnimation(BreadRight, BreadAnimationFly, 0.15f);
			
			SoundPlayer.PlaySound(SoundIdentifier.TAIL_SWING);

			// Waits for the tween's duration, so the hit lands when the slices meet.
			yield return new WaitForSeconds(movingTime);
			StartCoroutine(BreadHitEnemy());
		}



		private void PlayBreadAnimation(GameObject bread, string animationStr, float transitionDuration)
		{
			Animator breadAnimator = bread.GetComponent<Animator>();
			breadAnimator.CrossFade(animationStr, transitionDuration);
		}



		private System.Collections.IEnumerator BreadHitEnemy()
		{
			KittenView.PlayIdleAnim();
			SoundPlayer.PlaySound(SoundIdentifier.FLATTEN);

			// Attack enemy
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
			EnemyView.SetRotationTarget(EnemyView.OriginalRot);
			FXPool.PlayHeavyHit(EnemyView);
			// After the magical attack, the same target receives a StunBE built with 1.
			EnemyKitten.AddEffect(new StunBE(EnemyKitten, 1));

			Cam.StartShake(3.5f);
			// A zero transition snaps both slices straight into the slam pose.
			PlayBreadAnimation(BreadLeft, BreadAnimationSlam, 0f);
			PlayBreadAnimation(BreadRight, BreadAnimationSlam, 0f);
			BattleView.LightenStage(0.7f);

			yield return new WaitForSeconds(0.5f);
			StartCoroutine(BreadFadeOut());
		}



		private System.Collections.IEnumerator BreadFadeOut()
		{
			// 1000 blinks keeps both slices blinking until they are destroyed 0.225 s later.
			BlinkBread(BreadLeft, BreadMeshLeft, 1000);
			BlinkBread(BreadRight, BreadMeshRight, 1000);

			yield return new WaitForSeconds(0.225f);
			Destroy(BreadLeft.gameObject);
			Destroy(BreadRight.gameObject);

			// The caster goes idle only after both slices are gone.
			KittenView.ReturnToIdle();
		}



		private void BlinkBread(GameObject bread, MeshDefinition breadMesh, int numberOfBlinks)
		{
			BlinkFX blink = bread.AddComponent<BlinkFX>();
			blink.Run(breadMesh, numberOfBlinks);
		}
	}
}
