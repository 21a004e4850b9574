/*
 * Runs a pounce ultimate split across two calls. Run makes the kitten hop forward and leap out of
 * view. Resume later drops it onto a random enemy, deals magical damage and bounces it back to
 * idle. Between the two calls the kitten is flagged off screen and set to rest for four turns, and
 * control is handed back through ReturnToIdleInMultiTurnAttack. PounceLeapEffect is created in the
 * first phase and destroyed at the end of the second, so Resume's hit path depends on Run having
 * run earlier on this object.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo {
	public class PounceAttackAL : KittenAnimationLogic {

		private ParticleSystem PounceLeapEffect {
			get;
			set;
		}

		public PounceAttackAL() {}

		public override void Run() {
			base.Run();

			BeginMultiTurnAttack();
		}

		public override void Resume() {
			base.Resume();

			EndMultiTurnAttack();
		}

		private void CreatePounceEffects() {
			PounceLeapEffect = CreateParticle( "Pounce Leap" );
		}

		private void EndMultiTurnAttack() {
			KittenView.IsOffScreen = false;

			IBattleKitten enemy = this.Kitten.RandomEnemy;
			EnemyView = ViewOfKitten( enemy );

			if ( EnemyView == null ) {
				// With no enemy view, the kitten only returns to idle after 0.5 s; the fall, hit
				// and bounce never happen.
				StartCoroutine( ReturnToIdle(  0.5F ) );
				return;
			}

			StartCoroutine( FallDown() );
		}

		private void BeginMultiTurnAttack() {
			// IsOffScreen stays true until EndMultiTurnAttack clears it when Resume is called.
			KittenView.IsOffScreen = true;
			Kitten.RestForTurns( 4 );
			CreatePounceEffects();
			KittenView.SetRotationTarget( KittenView.OriginalRot );
			StartCoroutine( HopForward() );
		}

		private IEnumerator HopForward() {
			RunAnimation( "Leap", 0.1F );

			SoundPlayer.PlaySound( SoundIdentifier.BOUNCE );

			float hopTime = 0.6F;
			// The hop covers 10 units ahead at height 8 over 0.6 s; the leap starts only after a
			// wait equal to hopTime.
			Vector3 hopDestination = KittenView.OriginalPos + KittenView.FacingDirection*10.0F;
			KittenView.Hop( hopDestination, 8.0F, hopTime );
			
			yield return new WaitForSeconds( hopTime );

			StartCoroutine( Leap() );
		}

		private IEnumerator Leap() {
			
			PounceLeapEffect.transform.position = transform.position + Vector3.up*0.5F;
			PounceLeapEffect.Play();

			SoundPlayer.PlaySound( SoundIdentifier.SUPER_JUMP );
			
			float leapTime = 0.5F;
			KittenView.ShrinkShadow( leapTime );
			RunAnimation( "Pounce Leap", 0.05F );
			// Rises 70 units straight up in 0.5 s at constant speed, while the shadow shrinks over
			// the same time.
			Vector3 leapDestination = transform.position + Vector3.up * 70.0F;
			LeanTween.move( gameObject, leapDestination, leapTime ).tweenType = LeanTweenType.linear;

			yield return new WaitForSeconds( leapTime );

			// Control returns while the kitten is high above its start point; the attack continues
			// in Resume.
			KittenView.ReturnToIdleInMultiTurnAttack( this );
		}

		private IEnumerator FallDown() {
			RunAnimation( "Pounce Fall", 0.0F );
			
			SoundPlayer.PlaySound( SoundIdentifier.FALL );
			
			// Teleports to the same 70-unit height the leap reached, but above the enemy. It then
			// falls over 0.5 s to a point 2.5 units in front of the enemy and 5 units up, as the
			// shadow grows.
			transform.position = EnemyView.OriginalPos + Vector3.up*70.0F;
			Vector3 fallDestination = EnemyView.OriginalPos + EnemyView.FacingDirection*2.5F + Vector3.up*5.0F;
			float fallTime = 0.5F;
			KittenView.GrowShadow( fallTime );
			KittenView.UpdateShadowPosition();
			LeanTween.move( gameObject, fallDestination, fallTime).tweenType = LeanTweenType.linear;

			yield return new WaitForSeconds( fallTime );

			HitEnemy();
			
			StartCoroutine( BounceBack() );
		}

		private void HitEnemy() {
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoMagicalAttackTo( EnemyKitten, Kitten.UltimateMultiplier, true );
			Cam.StartShake( 3.0F );

			SoundPlayer.PlaySound( SoundIdentifier.ATTACK_HIT_HEAVY );

			EnemyView.SetRotationTarget( EnemyView.OriginalRot );
			FXPool.PlayHeavyHit( EnemyView );
		}

		private IEnumerator BounceBack() {
			RunAnimation( "Roll", 0.05F );

			float movingTime = 0.7F;
			// Bounces 12 units back against the facing direction and sets y to 0, because the fall
			// ended 5 units up.
			Vector3 p = transform.position - KittenView.FacingDirection * 12.0F;
			p.y = 0.0F;
			KittenView.Hop( p, 10.0F, movingTime );

			yield return new WaitForSeconds( movingTime );

			FXPool.PlayGroundImpact( transform.position );
			Animator.CrossFade( "Ready To Pounce", 0.05F, -1, 0.0F );

			StartCoroutine( ReturnToIdleDelay() );
		}

		private IEnumerator ReturnToIdleDelay() {
			yield return new WaitForSeconds( 0.25F );
			// The leap particle is destroyed 0.95 s after the hit: the 0.7 s bounce plus this 0.25
			// s.
			Destroy( PounceLeapEffect.gameObject );

			StartCoroutine( ReturnToIdle(  0.47F ) );
		}
	}
}
