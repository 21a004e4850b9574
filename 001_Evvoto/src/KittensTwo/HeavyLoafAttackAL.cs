/*
 * Drops a giant loaf onto one random enemy. Run faces the enemy and starts the cast animation, and
 * Cast_Ultimate spawns the loaf 60 units above the target along with a pooled shadow.
 * HeavyLoafFall moves it down each frame, deals the squash hit once, then plays the impact.
 * FadeOutWait and FadeOut blink the loaf out, destroy it, return the shadow to the pool and return
 * the caster to idle.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo{

	public class HeavyLoafAttackAL : KittenAnimationLogic {
		private const string HeavyLoafMeshStr = "heavyLoaf";
		private const string ImpactAnimation = "Impact";

		//***************************************************
		// Properties
		//***************************************************
		private GameObject			HeavyLoaf { get; set; }
		private Renderer			BreadMesh { get; set; }
		private MeshDefinition		BreadMeshDefinition { get; set; }
		/// <summary>
		/// May be null if the pool returns no shadow, so every use is guarded.
		/// </summary>
		private Shadow			LoafShadow { get; set; }


		//***************************************************
		// Methods
		//***************************************************
		public override void Run()
		{
			base.Run();
			
			IBattleKitten enemyKitten = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemyKitten);
			// With no enemy view, the caster returns to idle and no loaf is created.
			if (EnemyView == null) {
				KittenView.ReturnToIdle();
				return;
			}
			KittenView.LookAt(EnemyView.OriginalPos);
			Animator.CrossFade("Cast Ultimate", 0.15f, -1, 0);

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);
		}

		public void Cast_Ultimate() {
			// The loaf only appears when this is called, not in Run.
			CreateHeavyLoaf();
		}

		private void CreateHeavyLoaf() {
			SoundPlayer.PlaySound(SoundIdentifier.FALL);
			HeavyLoaf = CreateEffect("Heavy Loaf");
			BreadMesh = GetMeshRenderer(HeavyLoafMeshStr, HeavyLoaf.transform);
			BreadMeshDefinition = new MeshDefinition(BreadMesh, GetEffectTexture("Heavy Loaf"), MeshMaterialType.TOON_OPAQUE);
			BreadMeshDefinition.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);
			HeavyLoaf.transform.position = EnemyView.OriginalPos + Vector3.up * 60.0f;
			LoafShadow = BattleView.ShadowPool.GetShadowFromPool();
			if (LoafShadow != null) {
				LoafShadow.Initiate(1.65f);
			}
			StartCoroutine(HeavyLoafFall());
		}

		private IEnumerator HeavyLoafFall() {
			// At -140 units per second, the 60-unit drop takes about 0.43 s.
			float fallSpeed = -140f;
			bool hitTarget = false;
			if (LoafShadow != null) {
				LoafShadow.Grow(0.5f);
				LoafShadow.UpdatePosition(HeavyLoaf.transform.position);
			}
			// Runs until the loaf's world height reaches 0 or below. The loaf is then snapped to
			// the enemy position.
			while (HeavyLoaf.transform.position.y > 0) {
				HeavyLoaf.transform.position += Vector3.up * fallSpeed * Time.deltaTime;

				if (!hitTarget) {
					// The hit happens just before landing, below 2 units. hitTarget makes sure
					// damage is dealt only once, even though several frames may pass below that
					// height.
					if (HeavyLoaf.transform.position.y < 2f) {
						hitTarget = true;
						EnemyView.HitAnimationType = HitAnimationType.Squashed;
						Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
						EnemyView.SetRotationTarget(EnemyView.OriginalRot);
						FXPool.PlayHeavyHit(EnemyView);
					}
				}
				yield return null;
			}

			// Snaps to the exact resting point, because the last frame's step usually overshoots
			// below the target.
			HeavyLoaf.transform.position = EnemyView.OriginalPos;
			HeavyLoaf.GetComponent<Animator>().Play(ImpactAnimation);
			FXPool.PlayGroundImpactBig(HeavyLoaf.transform.position);
			Cam.StartShake(2.75f);
			SoundPlayer.PlaySound(SoundIdentifier.FLATTEN);
			BattleView.LightenStage(0.75f);
			StartCoroutine(FadeOutWait());
		}

		private IEnumerator FadeOutWait() {
			yield return new WaitForSeconds(0.82f);
			KittenView.PlayIdleAnim();
			StartCoroutine(FadeOut());
		}

		private IEnumerator FadeOut() {
			// Each pass flips visibility, and a blink is counted when the loaf turns visible
			// again. This takes ten passes of 0.03 s, about 0.3 s, and ends visible right before
			// it is destroyed.
			bool blinkOn = false;
			int blinkCurrent = 0;
			float timeBetweenEachBlink = 0.03f;
			int blinkLimit = 5;
			while (blinkCurrent < blinkLimit) {
				blinkOn = !blinkOn;
				SetHeavyLoafVisibility(!blinkOn);
				if (!blinkOn) {
					blinkCurrent++;
				}
				yield return new WaitForSeconds(timeBetweenEachBlink);
			}
			Destroy(HeavyLoaf.gameObject);
			if (LoafShadow != null) {
				BattleView.ShadowPool.ReturnShadowToPool(LoafShadow);
			}
			KittenView.ReturnToIdle();
		}

		private void SetHeavyLoafVisibility(bool isVisible) {
			BreadMesh.enabled = isVisible;
		}
	}
}
