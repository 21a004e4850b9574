using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Baguette missile attack animation logic.
	/// Grows with effects, then flies at the enemy and explodes
	/// </summary>
	public class BaguetteMissileAttackAL : KittenAnimationLogic 
	{
		private const string TrailStr = "Trail";
		private const string BaguetteMeshStr = "Baguette";
		
		private GameObject BaguetteMissile { get; set; }
		private Renderer BaguetteMissileMesh { get; set; }
		private ParticleSystem BaguetteTrail { get; set; }

		private MeshDefinition BaguetteMeshDefinition { get; set; }

		private Vector3 TargetPoint { get; set; }

		public override void Run ()
		{
			base.Run();

			// First find a kitten to attack

			var enemy = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemy);

			// No enemy found, so the caster goes idle and nothing is spawned.
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				return;
			}

			KittenView.LookAt(EnemyView.OriginalPos); // look at the enemy kitten first

			// The cast animation is expected to fire Cast_Ultimate, which launches the missile.
			Animator.CrossFade("Cast Ultimate", 0.15f);

			CreateBaguetteMissile();
		}
		
		private void CreateBaguetteMissile()
		{
			SoundPlayer.PlaySound(SoundIdentifier.TRANSFORM_2);
			
			BaguetteMissile = CreateEffect("Baguette Missile");

			// Starts at zero scale so GrowMissile can scale it up from nothing.
			BaguetteMissile.transform.localScale = Vector3.zero;

			// Get the trail particle system

			BaguetteTrail = GetParticleSystem(TrailStr, BaguetteMissile.transform);

			// Get the mesh of the missile

			BaguetteMissileMesh = GetMeshRenderer(BaguetteMeshStr, BaguetteMissile.transform);
			BaguetteMeshDefinition = new MeshDefinition(BaguetteMissileMesh, GetEffectTexture(BaguetteMeshStr),
			                                            MeshMaterialType.TOON_OPAQUE);
	    	BaguetteMeshDefinition.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, 
			                                      Constants.ColourSettings.ToonDefault.ShadowColour,
			                                      Constants.ColourSettings.ToonDefault.HighlightColour);

			// Calculate missile position (above the kitten with a little offset behind it)

			var baguetteMissilePos = KittenView.OriginalPos + 
						Vector3.up * 14.5f * KittenView.KittenScale + 
						KittenView.FacingDirection * -3f * KittenView.KittenScale;
			
			BaguetteMissile.transform.position = baguetteMissilePos;
			
			// Aims 5 units above the enemy's start position instead of at its feet.
			TargetPoint = EnemyView.OriginalPos + Vector3.up * 5f;

			// The flight moves along transform.forward, so this aim fixes the path for the whole
			// flight.
			BaguetteMissile.transform.LookAt(TargetPoint);
			
			StartCoroutine(GrowMissile());
		}

		private IEnumerator GrowMissile()
		{
			// Flash the fx!

			var meshDefinitions = new List<MeshDefinition> ();
			meshDefinitions.Add (BaguetteMeshDefinition);

			var flash = gameObject.AddComponent<FlashFX> ();
			flash.FlashColour = MeshFXFlashColour.YELLOW;
			// Flash runs alongside the growth.
			flash.Run(meshDefinitions, 4);
			// Grow animation

			var growDuration = 0.5f;
			var counter = 0f;

			var scale = 0f;

			while (counter < growDuration)
			{
				counter = Mathf.MoveTowards(counter, growDuration, Time.deltaTime);
				// Lerps from the current scale with a rising factor, so growth eases out and
				// reaches 1 when counter reaches 0.5.
				scale = Mathf.Lerp(scale, 1.0f, counter / growDuration);

				BaguetteMissile.transform.localScale = new Vector3(scale, scale, scale);

				yield return null;
			}
		}

		/// <summary>
		/// Named to be called from an animation event on Cast Ultimate.
		/// </summary>
		public void Cast_Ultimate()
		{
			LaunchBaguetteMissile ();
		}

		private void LaunchBaguetteMissile() // call this at the start of the ultimate
		{
			SoundPlayer.PlaySound(SoundIdentifier.BAGUETTE_LAUNCH);
			
			BaguetteTrail.Play();

			// Recoil

			var recoilPos = KittenView.OriginalPos - KittenView.FacingDirection * 10.5f;

			LeanTween.move(gameObject, recoilPos, 0.4f).tweenType = LeanTweenType.easeOutSine;

            StartCoroutine(FlyToEnemy());
		}

		private IEnumerator FlyToEnemy()
		{
			// Fly the missile towards the enemy

			var hasContactedEnemy = false;

			var velocity = 50f;
			var targetVelocity = 100f;
			var acc = 100f;

			while (!hasContactedEnemy)
			{
				// Speed rises from 50 to a cap of 100 at 100 units per second squared, so it peaks
				// after 0.5 seconds.
				velocity = Mathf.MoveTowards(velocity, targetVelocity, acc * Time.deltaTime);

				// Spin grows with speed, 10 degrees for each unit of velocity.
				var spinSpeed = velocity * 10;

				BaguetteMissile.transform.Rotate(Vector3.forward * -spinSpeed * Time.deltaTime);

				BaguetteMissile.transform.position += BaguetteMissile.transform.forward * velocity * Time.deltaTime;

				var targetDistance = Vector3.Distance(BaguetteMissile.transform.position, TargetPoint);

				// Contact means within 2.5 units plus the enemy radius, or having passed the target
				// point; the loop only ends on contact.
				if (targetDistance < 2.5f + EnemyView.RadiusOfKitten ||
				    Vector3.Dot(TargetPoint - BaguetteMissile.transform.position, BaguetteMissile.transform.forward) <= 0f)
				{
					hasContactedEnemy = true;
				}

				yield return null;
			}

			Detonate();
		}

		/// <summary>
		/// Damages the kitten, creates an explosion 
		/// and destroys the missile after a delay
		/// </summary>
		private void Detonate()
		{
			Cam.StartShake(2.25f); // shake the screen

			// Disable the missile
		
			BaguetteTrail.Stop();
			// Hidden rather than destroyed, so the trail particles can fade before DestroyDelay
			// removes the missile.
			BaguetteMissileMesh.enabled = false;
		
			// Create an explosion effect
		
			var explosion = CreateParticle("Ground Explosion");
			explosion.transform.position = BaguetteMissile.transform.position;
			explosion.Play();

            SoundPlayer.PlaySound(SoundIdentifier.BAGUETTE_EXPLODE);
		
			// Damage the kitten the missile hit
			
            EnemyView.HitAnimationType = HitAnimationType.Default;
            
            // Uses the ultimate multiplier for this one heavy hit.
            Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
			
            EnemyView.LookAt(transform.position);
			
			FXPool.PlayHeavyHit(EnemyView);
		
			StartCoroutine(DestroyDelay(explosion.gameObject));
			StartCoroutine(ReturnToIdle(0.47f));
		}

		private IEnumerator DestroyDelay(GameObject explosion)
		{
			// Waits 2 seconds so the explosion and trail can finish before both objects are
			// destroyed.
			yield return new WaitForSeconds(2.0f);

			Destroy(BaguetteMissile.gameObject);
			Destroy(explosion.gameObject);
		}
	}
}
