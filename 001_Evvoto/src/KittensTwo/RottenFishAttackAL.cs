/*
 * Runs a ranged ultimate that throws a fish at one random enemy and poisons it and the kittens
 * beside it. Run aims the caster, starts the cast animation and spawns the fish, which a coroutine
 * keeps on the right front foot every frame. The Cast_Ultimate animation event then launches the
 * fish on an arc. On landing, a chain of timed coroutines plays the splat and the poison spray,
 * applies damage over time, returns the caster to idle, blinks the fish out and returns its pooled
 * shadow. FishHasBeenLaunched hands the fish from the paw-following loop to the flight loop.
 */
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Rotten fish attack: Tama's Ultimate.
	/// </summary>
	public class RottenFishAttackAL : KittenAnimationLogic
	{
		/// <summary>
		/// Name of the renderer that GetMeshRenderer looks up inside the spawned fish effect.
		/// </summary>
		private const string FishMeshStr = "DeadFish";
		/// <summary>
		/// Animator state on the fish prefab that is crossfaded when the fish lands.
		/// </summary>
		private const string FishLandAnim = "Land";



		private GameObject RottenFish{ get; set; }
		private ParticleSystem PoisonSpray{ get; set; }
		private Shadow FishShadow{ get; set; }
		private MeshDefinition RottingFishMeshDefinition{ get; set; }
		private Transform RightPawTransform{ get; set; }
		/// <summary>
		/// Run sets this false and ThrowFish sets it true; UpdateFishOnPaw loops only while it is
		/// false, so the flight coroutine never competes with the paw loop for the fish's
		/// transform.
		/// </summary>
		private bool FishHasBeenLaunched{ get; set; }



		public override void Run()
		{
			base.Run();

			IBattleKitten enemy = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemy);
			// Without an enemy view nothing is spawned and the caster goes straight back to idle.
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				return;
			}

			KittenView.LookAt(EnemyView.OriginalPos);
			Animator.CrossFade("Cast Ultimate", 0.15f);

			FishHasBeenLaunched = false;
			// The foot bone must be found before CreateFish, because DisplayFishOnPawPosition
			// reads it at once; the path has to match the rig exactly or Find returns null.
			RightPawTransform = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1/BONE_foot_FR");
			CreateFish();
		}



		protected override void DoActionOnAdjacentKitten(IBattleKitten kitten, bool isKittenOnTheLeft)
		{
			PoisonKitten(kitten);
		}



		// Animation triggers //
		public void Cast_Ultimate()
		{
			ThrowFish();
		}
		//------------------------------- //



		#region ROTTEN_FISH_ATTACK
		// ROTTEN FISH ATTACK //

		private void CreateFish()
		{
			RottenFish = CreateEffect("Dead Fish");
			
			Renderer fishRenderer = GetMeshRenderer(FishMeshStr, RottenFish.transform);
			RottingFishMeshDefinition = new MeshDefinition(fishRenderer, GetEffectTexture("Dead Fish"), MeshMaterialType.TOON_OPAQUE);
			RottingFishMeshDefinition.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);
			StartCoroutine(UpdateFishOnPaw());

			DisplayFishOnPawPosition();
			
			PoisonSpray = RottenFish.transform.Find("Poison").GetComponent<ParticleSystem>();

			// The pool may hand back null. Every later use of the shadow checks for that, so the
			// attack simply runs without a shadow.
			FishShadow = BattleView.ShadowPool.GetShadowFromPool();
			if (FishShadow != null)
			{
				FishShadow.Initiate(0.8f);
			}
		}



		private System.Collections.IEnumerator UpdateFishOnPaw()
		{
			while (!FishHasBeenLaunched)
			{
				DisplayFishOnPawPosition();
				yield return null;
			}
		}



		private void DisplayFishOnPawPosition()
		{
			// Copies the foot's pose, turns the fish 180° about its up axis and 90° about its
			// forward axis, then shifts it 2 units along the caster's forward and 2 units down in
			// world space.
			RottenFish.transform.position = RightPawTransform.transform.position;
			RottenFish.transform.rotation = RightPawTransform.transform.rotation;

			RottenFish.transform.Rotate(Vector3.up * 180f);
			RottenFish.transform.Rotate(Vector3.forward * 90f);
			RottenFish.transform.position += transform.forward * 2f + transform.up * -2f;

			if (FishShadow != null)
			{
				FishShadow.UpdatePosition(RottenFish.transform.position);
			}
		}



		private void ThrowFish()
		{
			SoundPlayer.PlaySound(SoundIdentifier.THROW);

			FishHasBeenLaunched = true;
			StartCoroutine(UpdateFishMovement());
		}



		private System.Collections.IEnumerator UpdateFishMovement()
		{
			Vector3 startPos = RottenFish.transform.position;
			// The landing point is 12.5 units short of the enemy's original position, along the
			// caster's facing, so the fish lands in front of the target.
			Vector3 destination = EnemyView.OriginalPos - KittenView.FacingDirection * 12.5f;

			Quaternion targetRotation = Quaternion.Euler(0f, KittenView.FacingRotationY, 0f);
			float targetHeight = 4f;			
			float moveTime = 0.67f;
			float timer = 0f;

			// The timer is normalised over 0.67 s. Height is sin(π·t)·4, which gives 0 at t=0,
			// about 2.83 at t=0.25, a peak of 4 at t=0.5 and 0 again at t=1.
			while (timer <= 1f)
			{
				RottenFish.transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 6f);
				float height = Mathf.Sin(Mathf.PI * (timer)) * targetHeight;
				RottenFish.transform.position = Vector3.Lerp(startPos, destination, timer) + Vector3.up * height;

				timer += Time.deltaTime / moveTime;
					
				if (FishShadow != null)
				{
					FishShadow.UpdatePosition(RottenFish.transform.position);
				}

				yield return null;
			}

			// The last frame can stop short of t=1, so the fish is snapped exactly onto the
			// destination.
			RottenFish.transform.position = destination;
			RottingFishImpactsTheGround();
		}



		private void RottingFishImpactsTheGround()
		{
			KittenView.PlayIdleAnim();
			RottenFish.GetComponent<Animator>().CrossFade(FishLandAnim, 0.05f);

			FXPool.PlayGroundImpact(RottenFish.transform.position);
			SoundPlayer.PlaySound(SoundIdentifier.FISH_SPLAT);

			// Timeline after landing: 0.2 s to the spray, 0.5 s to the poison, 0.2 s to stopping
			// the spray, 0.3 s to idle, then 0.4 s of blinking before the fish is destroyed.
			StartCoroutine(PoisonSprayWait());
		}



		private System.Collections.IEnumerator PoisonSprayWait()
		{
			yield return new WaitForSeconds(0.2f);

			PoisonSpray.Play();
			SoundPlayer.PlaySound(SoundIdentifier.FISH_POISON_SPRAY);
			StartCoroutine(PoisonSpraying());
		}



		private System.Collections.IEnumerator PoisonSpraying()
		{
			yield return new WaitForSeconds(0.5f);

			// The main target is poisoned first. Its neighbours get the same poison through the
			// DoActionOnAdjacentKitten override.
			PoisonKitten(EnemyKitten);
			CallDoActionOnAdjacentKittens(EnemyKitten);

			StartCoroutine(PoisonSprayFinish());
		}



		private System.Collections.IEnumerator PoisonSprayFinish()
		{
			yield return new WaitForSeconds(0.2f);
			
			PoisonSpray.Stop();
			StartCoroutine(FadeOutFishDelay());
		}



		private System.Collections.IEnumerator FadeOutFishDelay()
		{
			yield return new WaitForSeconds(0.3f);
			
			KittenView.ReturnToIdle();
			StartCoroutine(FadeOutFish());
		}



		private System.Collections.IEnumerator FadeOutFish()
		{
			List<MeshDefinition> meshDefinitions = new List<MeshDefinition>();
			meshDefinitions.Add(RottingFishMeshDefinition);

			BlinkFX blink = gameObject.AddComponent<BlinkFX>();
			// 999 blinks keeps the fish blinking until it is destroyed 0.4 s later; the BlinkFX is
			// added to the caster, so it is removed on its own.
			blink.Run(meshDefinitions, 999);

			yield return new WaitForSeconds(0.4f);

			Destroy(RottenFish.gameObject);
			Destroy(blink);
			if (FishShadow != null)
			{
				BattleView.ShadowPool.ReturnShadowToPool(FishShadow);
			}
		}

		#endregion



		private void PoisonKitten(IBattleKitten kitten)
		{
			BattleKittenView targetView = ViewOfKitten(kitten);
			targetView.PlayHitAnimation();
			targetView.Glow(GlowColour.GREEN, 0.75f);
			SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_POISON);

			// Damage per tick is UltimateMultiplier, reduced by 1% for each point of the target's
			// PhysicalDefense, times the caster's PhysicalAttack, truncated to an int. For
			// example, 1.5 × (1 − 0.20) = 1.2, and with an attack of 40 that gives 48. A defense
			// of 100 zeroes the damage.
			float percent  = Kitten.UltimateMultiplier;  
			percent *= 1f - (float)kitten.PhysicalDefense * 0.01f;
			int damageAmount = (int)((float)Kitten.PhysicalAttack * percent); 
			kitten.AddEffect(new DamageOverTimeBE(kitten, 4, damageAmount));
		}
	}
}
