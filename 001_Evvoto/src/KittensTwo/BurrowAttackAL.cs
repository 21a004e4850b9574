/*
 * Runs a burrow attack split across two calls. Run flags the kitten as off screen, rests it for 4
 * turns, creates the dig and burst particles, and spotlights it while it hops and rolls. After the
 * hop it sinks below the stage while the camera shakes every frame, and
 * ReturnToIdleInMultiTurnAttack takes this logic back. Resume picks a random enemy, moves the
 * kitten beneath it and hops it out. After 0.125s, the adjacent kittens are hit at once, and the
 * middle enemy is hit once its 0.6s fling ends. Both particle objects are destroyed 0.3s after
 * landing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class BurrowAttackAL : KittenAnimationLogic
	{		
		public BurrowAttackAL () 
		{
		}

		//
		// VARIABLES
		//

		private bool IsDigging { get; set; }
		
		private ParticleSystem DigFX { get; set; }
		private ParticleSystem GroundBurst { get; set; }

		//
		// RUN
		//
		
		public override void Run ()
		{
			base.Run ();

			// This flag stays set for the whole underground phase; Resume clears it.
			KittenView.IsOffScreen = true;
			Kitten.RestForTurns(4u);
			CreateDigEffects();

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);

			StartCoroutine(HopInPlace());
			// These two coroutines run together, so the roll clip starts 0.25s into the 0.7s hop.
			StartCoroutine(StartRolling());
		}

		//
		// RESUME
		//

		public override void Resume ()
		{
			base.Resume ();

			KittenView.IsOffScreen = false;

			IBattleKitten target = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(target);
			// With no enemy view to burst under, the kitten only returns to idle after 0.5s.
			if (EnemyView == null)
			{
				StartCoroutine(ReturnToIdle(0.5f));
				return;
			}

			BurstFromGround();
		}

		private void BurstFromGround ()
		{
			StartCoroutine(BurstFromGroundRoutine());
		}

		//
		// DIG FX
		//
		
		private void CreateDigEffects ()
		{
			DigFX = CreateParticle("Dig");
			GroundBurst = CreateParticle("Ground Burst");
		}
		
		private IEnumerator HopInPlace ()
		{
			RunAnimation("Leap", 0.1f);
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			SoundPlayer.PlaySound(SoundIdentifier.BOUNCE);
			
			float movingTime = 0.7f;
			KittenView.Hop(KittenView.OriginalPos, 10f, movingTime);
			yield return new WaitForSeconds(movingTime);
			
			StartCoroutine(Dig());
			StartCoroutine(DigShake());
		}
		
		private IEnumerator StartRolling ()
		{
			yield return new WaitForSeconds(0.25f);
			SoundPlayer.PlaySound(SoundIdentifier.SWING_SLOW);
			RunAnimation("Roll", 0.15f);
		}
		
		private IEnumerator Dig ()
		{
			float movingTime = 0.65f;
			// DigShake polls this flag every frame; it is cleared after the 0.65s move, which ends
			// the shaking.
			IsDigging = true;
			
			SoundPlayer.PlaySound(SoundIdentifier.BURROW);
			// The target is 15.5 units straight down, e.g. from y 0 to y -15.5, below the stage.
			Vector3 digDestination = KittenView.OriginalPos - Vector3.up * 15.5f;
			DigFX.transform.position = KittenView.OriginalPos - Vector3.up * 2f;
			DigFX.Play();
			FXPool.PlayGroundImpactBig(KittenView.OriginalPos);
			KittenView.ShrinkShadow(0.75f);

			// LeanTween moves this component's own GameObject to the target over movingTime.
			LeanTween.move(gameObject, digDestination, movingTime);
			
			yield return new WaitForSeconds(movingTime);
			
			StartCoroutine(EndDig());
			IsDigging = false;
			DigFX.Stop();
		}
		
		private IEnumerator EndDig ()
		{
			BattleView.LightenStage(0.55f);
			yield return new WaitForSeconds(0.6f);
			KittenView.ReturnToIdleInMultiTurnAttack(this);
		}
		
		//
		// DIG SHAKE
		//
		
		private IEnumerator DigShake ()
		{
			// StartShake(2f) is called once per frame for as long as Dig keeps the flag set.
			while (IsDigging)
			{
				Cam.StartShake(2f);
				yield return null;
			}
		}
		
		//
		// ATTACK
		//
		
		private IEnumerator BurstFromGroundRoutine()
		{
			Cam.StartShake(4f);
			// Starts the kitten 13.5 units under the chosen enemy, so the hop below rises out of
			// the ground.
			transform.position = EnemyView.OriginalPos - Vector3.up * 13.5f;
			KittenView.GrowShadow(0.25f);
			KittenView.UpdateShadowPosition();
			GroundBurst.transform.position = EnemyView.OriginalPos;
			GroundBurst.Play();
			FXPool.PlayGroundImpactBig(EnemyView.OriginalPos);

			SoundPlayer.PlaySound(SoundIdentifier.GROUND_BURST);

			// Damage is timed from the burst itself, separate from the 1s hop.
			StartCoroutine(HitEnemiesDelay());
			
			float movingTime = 1f;
			// The landing spot is 20 units back from the enemy along the kitten's facing; e.g.
			// facing +x with the enemy at x 10, it lands at x -10.
			Vector3 destination = EnemyView.OriginalPos - KittenView.FacingDirection * 20f;
			KittenView.Hop(destination, 23.5f, movingTime);
			yield return new WaitForSeconds(movingTime);
			
			RunAnimation("Ready To Pounce", 0.05f);
			FXPool.PlayGroundImpact(transform.position);

			StartCoroutine(ReturnToIdleDelay());
		}
		
		private IEnumerator HitMiddleEnemy()
		{
			float airTime = 0.6f;
			EnemyView.FlingIntoTheAir(airTime);
			yield return new WaitForSeconds(airTime);
			SoundPlayer.PlaySound(SoundIdentifier.HIT_THE_GROUND);
			EnemyView.HitAnimationType = HitAnimationType.Default;
			// The magical hit lands only after the fling, 0.725s after the burst (0.125 + 0.6).
			Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
			EnemyView.LookAt(KittenView.OriginalPos);
			FXPool.PlayHeavyHit(EnemyView);
		}

		private IEnumerator HitEnemiesDelay ()
		{
			yield return new WaitForSeconds(0.125f);
			StartCoroutine(HitMiddleEnemy());
			// Adjacent kittens are hit straight away at 0.125s, while the middle enemy is still in
			// the air.
			CallDoActionOnAdjacentKittens(EnemyKitten);
		}
		
		protected override void DoActionOnAdjacentKitten(IBattleKitten kitten, bool isKittenOnTheLeft)
		{
			BattleKittenView view = ViewOfKitten(kitten);
			view.HitAnimationType = HitAnimationType.Default;
			// The physical attack is passed a 0.7 multiplier, unlike the ultimate multiplier used
			// on the middle enemy.
			Kitten.DoPhysicalAttackTo(view.Kitten, 0.7f, true, false);
			view.LookAt(KittenView.OriginalPos);
			FXPool.PlayBasicHit(view);
		}

		private IEnumerator ReturnToIdleDelay ()
		{
			yield return new WaitForSeconds(0.3f);
			// This removes the particle objects created in Run once the attack has landed.
			Destroy(DigFX.gameObject);
			Destroy(GroundBurst.gameObject);
			StartCoroutine(ReturnToIdle(0.47f));
		}
	}
}
