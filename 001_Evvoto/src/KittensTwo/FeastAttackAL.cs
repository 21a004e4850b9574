/*
 * Heals all allies by throwing fish at them. Run resets the fish index, plays the cast clip, dims
 * the stage and pre-creates four hidden fish. The clip's event feeds every ally into
 * DoActionOnKitten, 0.125s apart. Each call takes the next fish and shows it in front of the
 * caster. It then starts concurrent coroutines that grow the fish, arc it to the ally, play its
 * landing on arrival, and heal the ally 0.4s after landing. The ally flagged as last also starts
 * the return to idle. Fish and FishMesh are parallel lists indexed by FishCurrent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class FeastAttackAL : KittenAnimationLogic
	{
		public FeastAttackAL () 
		{
		}
		
		/// <summary>
		/// This is the child mesh name searched for under each fish to find its renderer.
		/// </summary>
		private const string FishMeshStr = "DeadFish";
		private const string FishLandAnim = "Land";

		//
		// VARIABLES
		// 

		private List<GameObject> Fish { get; set; }
		private List<MeshDefinition> FishMesh { get; set; }
		/// <summary>
		/// This index into both lists advances once per ally handled and is reset to 0 in Run.
		/// </summary>
		private int FishCurrent { get; set; }

		//
		// RUN
		//
		
		public override void Run ()
		{
			base.Run ();
			
			FishCurrent = 0;
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			RunAnimation("Cast On Self Ultimate", 0.1f);
			
			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.75f);
			
			CreateAllFish();
		}
		
		//
		// DO ACTION ON KITTEN
		//
		
		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			if (kitten == null)
			{
				return;
			}

			// Every coroutine below gets this fish object and mesh directly, so later increments
			// of FishCurrent don't affect fish already thrown.
			GameObject fish = Fish[FishCurrent];
			// The throw starts 4.75 units ahead of the caster along its facing and 5.5 units up.
			fish.transform.position = KittenView.OriginalPos + KittenView.FacingDirection * 4.75f + Vector3.up * 5.5f;
			MeshDefinition fishMesh = FishMesh[FishCurrent];
			fishMesh.IsVisible = true;
			// Zero scale keeps the newly visible fish unseen until GrowFish scales it up.
			UpdateFishScale(fish, 0f);

			float fishFlyTime = 0.875f;

			StartCoroutine(GrowFish(fish));
			StartCoroutine(FlingFish(kitten, fish, fishFlyTime));
			// Healing waits 0.875 + 0.4 = 1.275s, which is 0.4s after the fish lands.
			StartCoroutine(HealAlly(kitten, fish, fishMesh, fishFlyTime + 0.4f, isLastKitten));
			StartCoroutine(FishHitTheGround(fish, fishFlyTime));
			
			FishCurrent++;
		}
		
		//
		// ANIMATION EVENT TOUCHED
		//
		
		public void CastOnSelf_Ultimate ()
		{
			StartCoroutine(CallDoActionOnKittens(Kitten.AllAllies, 0.125f));
		}
		
		//
		// FISH EFFECT
		//
		
		private void CreateAllFish ()
		{
			Fish = new List<GameObject>();
			FishMesh = new List<MeshDefinition>();			
			
			int fishCount = 4;
			for (int i = 0; i < fishCount; i++)
			{
				CreateIndividualFish();
			}
		}
		
		private void CreateIndividualFish ()
		{
			GameObject fish = CreateEffect("Fish");
			Renderer r = GetMeshRenderer(FishMeshStr, fish.transform);
			MeshDefinition fishMesh = new MeshDefinition(r, GetEffectTexture("Fish"), MeshMaterialType.TOON_OPAQUE);
			fishMesh.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);
			// Each fish is turned to the caster's facing yaw; FlingFish adds its spin on top of
			// this.
			fish.transform.rotation = Quaternion.Euler(0f, KittenView.FacingRotationY, 0f);
			// Fish stay hidden until they are thrown.
			fishMesh.IsVisible = false;
			Fish.Add(fish);
			FishMesh.Add(fishMesh);
		}
		
		//
		// COROUTINES
		// 
		
		private IEnumerator GrowFish (GameObject fish)
		{
			float scale = 0f;
			float targetScale = 9f;	
			// MoveTowards grows at 30 units per second, so the scale reaches 9 in about 0.3s. The
			// last step clamps to exactly 9, which ends the loop.
			while (scale < targetScale)
			{
				scale = Mathf.MoveTowards(scale, targetScale, Time.deltaTime * 30f);
				UpdateFishScale(fish, scale);
				yield return null;
			}
		}
		
		private void UpdateFishScale (GameObject fish, float scale)
		{
			fish.transform.localScale = new Vector3(scale, scale, scale);
		}
		
		private IEnumerator FlingFish(IBattleKitten kitten, GameObject fish, float fishFlyTime)
		{
			SoundPlayer.PlaySound(SoundIdentifier.CLAW_SWIPE);
			
			// A BIT COMPLEX, BUT ALLOWS FOR GRAVITY
			// NOTE : you can't use animation curves with changing targets, but you can save the variables at the first frame and do the lerp yourself
			float timer = 0f;
			float targetHeight = 7.5f;	
			BattleKittenView kittenView = ViewOfKitten(kitten);
			// The landing point is the ally's position offset 8 units along the caster's facing,
			// not the ally's own.
			Vector3 fishDestination = kittenView.OriginalPos + KittenView.FacingDirection * 8f;
			Vector3 fishOrigin = fish.transform.position;
			Quaternion fishRotDefault = fish.transform.rotation;
			float fishRotY = 0f;
			float fishRotYInitial = 0f;
			float fishRotYTarget = 90f;
			while (timer <= 1f)
			{
				// sin(πt) × 7.5 is 0 at both ends and peaks at 7.5 when t is 0.5, giving the arc.
				float height = Mathf.Sin(Mathf.PI * timer) * targetHeight;
				fish.transform.position = Vector3.Lerp(fishOrigin, fishDestination, timer) + Vector3.up * height;
				fishRotY = Mathf.Lerp(fishRotYInitial, fishRotYTarget, timer);
				// Resetting the rotation each frame before applying the yaw keeps the 0 to 90
				// degree turn from accumulating.
				fish.transform.rotation = fishRotDefault;
				fish.transform.Rotate(Vector3.up * fishRotY);
				// The timer is normalised by flight time, gaining about 1.14 per second for
				// 0.875s. The last frame drawn has a timer of 1 or less, so the fish can stop just
				// short of the destination.
				timer += Time.deltaTime / fishFlyTime;
				yield return null;
			}
		}
		
		private IEnumerator FishHitTheGround (GameObject fish, float waitTime)
		{
			// This waits the same flight time as FlingFish, so the landing clip plays as the arc
			// ends.
			yield return new WaitForSeconds(waitTime);
			Animator fishAnim = fish.GetComponent<Animator>();
			fishAnim.CrossFade(FishLandAnim, 0.05f);
			FXPool.PlayGroundImpact(fish.transform.position);
			SoundPlayer.PlaySound(SoundIdentifier.FISH_SPLAT);
		}
		
		private IEnumerator HealAlly (IBattleKitten kitten, GameObject fish, MeshDefinition fishMesh, float waitTime, bool isLastKitten)
		{
			yield return new WaitForSeconds(waitTime);
			
			SoundPlayer.PlaySound(SoundIdentifier.COLLECT_HEART);

			// The heal is based on the caster's total hit points, not the ally's, and is rounded;
			// e.g. 250 × 0.3 = 75.
			float healAmount = Mathf.Round((float)Kitten.TotalHitPoints * Kitten.UltimateMultiplier);
			kitten.Heal((uint)healAmount);
			
			BattleKittenView kittenView = ViewOfKitten(kitten);
			ParticleControl particleEffect = CreateControlledParticle("Heal 1");
			particleEffect.SetPosition(kittenView.OriginalPos);
			particleEffect.Play();
			
			kittenView.Glow(GlowColour.GREEN, 0.75f);
			
			StartCoroutine(FishFadeOutDelay(fish, fishMesh));
			
			if (isLastKitten)
			{
				StartCoroutine(ReturnToIdleDelay());
				// Only the list is dropped; the fade coroutines already hold their own fish
				// references.
				Fish = null;
			}
		}
		
		private IEnumerator FishFadeOutDelay (GameObject fish, MeshDefinition fishMesh)
		{
			// The fish blinks 0.25s after the heal and is destroyed 0.3s after that.
			yield return new WaitForSeconds(0.25f);
			BlinkFX fishBlink = fish.AddComponent<BlinkFX>();
			fishBlink.Run(fishMesh, 1000);
			StartCoroutine(FishFadeOut(fish));
		}
		
		private IEnumerator FishFadeOut (GameObject fish)
		{
			yield return new WaitForSeconds(0.3f);
			UnityEngine.Object.Destroy(fish);
		}
		
		private IEnumerator ReturnToIdleDelay ()
		{
			BattleView.LightenStage(0.55f);
			yield return new WaitForSeconds(0.6f);
			KittenView.ReturnToIdle();
		}
	}
}
