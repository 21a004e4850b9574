/*
 * Plays the ghost cat ultimate as a chain of timed coroutines: Run builds the ghost, mist and
 * ripple, then starts the ripple and ghost timers. The ghost rises from below the stage and plays
 * its scare animation, enemies are then debuffed one by one through DoActionOnKitten, and finally
 * the ghost flies away and everything is destroyed. The timeline from Run is ripple 0.35–1.0 s,
 * rise 0.6–1.6 s, scary face 2.0 s, enemies hit from 2.35 s, fly-away 3.2 s, ghost destroyed about
 * 4.375 s, and mist destroyed 5.45 s. The coroutines share GhostCat, GhostMeshes, SpookyMist and
 * GhostRipple.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo{

	public class GhostCatAttackAL : KittenAnimationLogic {

		private const string GhostAnim_Idle = "Idle";
		private const string GhostAnim_Scare = "Scare";
		private const string GhostAnim_FlyAway = "Fly Away";

		private const string GhostMesh_Body = "body";
		private const string GhostMesh_Head = "head";
		private const string GhostMesh_Eyes = "eyes";
		private const string GhostMesh_Mouth = "mouth";

		//***************************************************
		// Properties
		//***************************************************
		private GameObject			GhostCat { get; set; }
		private ParticleSystem		SpookyMist { get; set; }
		private ParticleSystem		GhostRipple { get; set; }
		/// <summary>
		/// Index 0 must be the head, because the face swap methods only change GhostMeshes[0].
		/// </summary>
		private List<MeshDefinition> GhostMeshes { get; set; }


		//***************************************************
		// Methods
		//***************************************************
		public override void Run()
		{
			base.Run();

			// Faces the caster along its original rotation so the ghost, which is oriented from
			// OriginalRot, lines up with it.
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Animator.CrossFade("Cast Ultimate", 0.15f, -1, 0);

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);
			BattleView.Light.SetRotationOfHighlightLight(Quaternion.Euler(270, 0, 0));

			// CreateGhostCat and CreateGhostEffects must run before the coroutines start, because
			// those coroutines use GhostCat and GhostRipple without null checks.
			CreateGhostCat();
			CreateGhostEffects();

			StartCoroutine(GhostAppearDelay());
			StartCoroutine(GhostRippleAppearDelay());
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			// A null kitten is skipped so the rest of the enemy sequence can continue.
			if (kitten == null) {
				return;
			}
			BattleKittenView kittenView = ViewOfKitten(kitten);
			kittenView.LookAt(BattleView.BattleCentre);
			kittenView.PlayScaredAnim();

			SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_POWER);
			// The debuff value comes from the target's own PhysicalAttack and is truncated by the
			// int cast. For example, 33 × 1.5 = 49.5 becomes 49.
			float damage = kitten.PhysicalAttack * Kitten.UltimateMultiplier;
			kitten.AddEffect(new DamageDeBuffBE(kitten, 3, (int)damage));
			kittenView.Glow(GlowColour.RED, 0.75f);
		}

		public void Cast_Ultimate() {
			
		}

		private void CreateGhostCat() {
			GhostCat = CreateEffect("Ghost Cat");
			Vector3 BRIGHTNESS = new Vector3(0.85f, 0.85f, 0.85f);
			Vector3 WHITE = new Vector3(1, 1, 1);
			Vector3 SHADOW = new Vector3(0.6f, 0.6f, 0.6f);
			// The head gets the ghost texture and the body plain white. Both use the same
			// brightness, shadow and highlight tints.
			MeshDefinition head = new MeshDefinition(GetMeshRenderer(GhostMesh_Head, GhostCat.transform), GetEffectTexture("Ghost Cat"), MeshMaterialType.TOON_OPAQUE);
			MeshDefinition body = new MeshDefinition(GetMeshRenderer(GhostMesh_Body, GhostCat.transform), GetEffectTexture("white"), MeshMaterialType.TOON_OPAQUE);
			head.SetBaseColours(BRIGHTNESS, SHADOW, WHITE);
			body.SetBaseColours(BRIGHTNESS, SHADOW, WHITE);

			GhostMeshes = new List<MeshDefinition>();
			GhostMeshes.Add(head);
			GhostMeshes.Add(body);

			// Resets the head texture offset so the ghost always starts with the normal face.
			SetGhostFaceToNormal();
			// Starts 13.25 units below the battle centre and turned 180° from the caster, so
			// GhostRise can lift it up and spin it back into view.
			GhostCat.transform.position = BattleView.BattleCentre - Vector3.up * 13.25f;
			GhostCat.transform.localEulerAngles = new Vector3(0, KittenView.OriginalRot + 180, 0);
		}

		private void CreateGhostEffects() {
			SpookyMist = CreateParticle("Spooky Mist");
			SpookyMist.transform.position = BattleView.BattleCentre;
			SpookyMist.Play();

			GhostRipple = CreateParticle("Ghost Ripple");
			// Lifted 0.1 units so the ripple sits just above the ground. It is only played later,
			// by GhostRippleAppearDelay.
			GhostRipple.transform.position = BattleView.BattleCentre + Vector3.up * 0.1f;
		}

		private IEnumerator GhostRippleAppearDelay() {
			yield return new WaitForSeconds(0.35f);
			GhostRipple.Play();
			// The ripple plays for 0.65 s, from 0.35 s to 1.0 s after Run.
			StartCoroutine(StopGhostRippleDelay());
		}

		private IEnumerator StopGhostRippleDelay() {
			yield return new WaitForSeconds(0.65f);
			GhostRipple.Stop();
		}

		private void SetGhostFaceToNormal() {
			Vector2 normalFaceOffset = new Vector2(0, 0);
			GhostMeshes[0].SetTextureOffset(normalFaceOffset);
		}

		private void SetGhostFaceToScary() {
			// Shifts the head texture by 0.5 on the V axis, so the face is drawn from the other
			// half of the texture.
			Vector2 scaryFaceOffset = new Vector2(0, 0.5f);
			GhostMeshes[0].SetTextureOffset(scaryFaceOffset);
		}

		private IEnumerator GhostAppearDelay() {
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(GhostRise());
		}

		private IEnumerator GhostRise() {
			SoundPlayer.PlaySound(SoundIdentifier.GUST_OF_WIND);
			float movingTime = 1.0f;
			// Rises to 6.15 units above centre over 1 s, a total climb of 19.4 units from the
			// start position, while rotating back to OriginalRot.
			Vector3 risingPos = BattleView.BattleCentre + Vector3.up * 6.15f;
			LeanTween.move(GhostCat, risingPos, movingTime).tweenType = LeanTweenType.easeOutSine;
			LeanTween.rotate(GhostCat, new Vector3(0, KittenView.OriginalRot, 0), movingTime).tweenType = LeanTweenType.easeOutSine;
			yield return new WaitForSeconds(movingTime);
			KittenView.PlayIdleAnim();
			GhostCat.GetComponent<Animator>().CrossFade(GhostAnim_Scare, 0.15f, -1, 0);
			// All three timers start together when the rise ends: face at +0.4 s, enemies at +0.75
			// s, fly-away at +1.6 s.
			StartCoroutine(GhostScareFaceDelay());
			StartCoroutine(GhostScareFinish());
			StartCoroutine(GhostScareAllEnemies());
		}

		private IEnumerator GhostScareAllEnemies() {
			yield return new WaitForSeconds(0.75f);
			// Passes every enemy to CallDoActionOnKittens, which leads to DoActionOnKitten for
			// each one.
			StartCoroutine(CallDoActionOnKittens(Kitten.AllEnemies, 0.165f));
		}

		private IEnumerator GhostScareFaceDelay() {
			yield return new WaitForSeconds(0.4f);
			SetGhostFaceToScary();
			SoundPlayer.PlaySound(SoundIdentifier.SPOOKY);
		}

		private IEnumerator GhostScareFinish() {
			yield return new WaitForSeconds(1.6f);
			// The long 1.4 s cross-fade blends into the fly-away animation while the ghost begins
			// moving.
			GhostCat.GetComponent<Animator>().CrossFade(GhostAnim_FlyAway, 1.4f, -1, 0);
			StartCoroutine(GhostFlyAwayDelay());
		}

		private IEnumerator GhostFlyAwayDelay() {
			SpookyMist.Stop();
			// DestroyMistDelay keeps its own reference through its parameter, so the property can
			// be cleared straight away while the mist fades out for 2.25 s.
			StartCoroutine(DestroyMistDelay(SpookyMist));
			SpookyMist = null;
			yield return new WaitForSeconds(0.225f);
			SetGhostFaceToNormal();
			StartCoroutine(GhostFlyAway());
		}

		private IEnumerator GhostFlyAway() {
			SoundPlayer.PlaySound(SoundIdentifier.WHOOSH);
			float movingTime = 0.95f;
			// Moves to 30 units above centre, with ease-in, so the ghost speeds up as it leaves.
			Vector3 risingPos = BattleView.BattleCentre + Vector3.up * 30f;
			BattleView.LightenStage(0.75f);
			LeanTween.move(GhostCat, risingPos, movingTime).tweenType = LeanTweenType.easeInSine;
			yield return new WaitForSeconds(movingTime);
			// Destroyed only after the move time has passed, so the tween finishes before its
			// target is removed.
			Destroy(GhostCat);
			Destroy(GhostRipple.gameObject);
			KittenView.ReturnToIdle();
		}

		private IEnumerator DestroyMistDelay(ParticleSystem spookyMist) {
			yield return new WaitForSeconds(2.25f);
			Destroy(spookyMist.gameObject);
		}
	}
}
