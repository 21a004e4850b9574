/*
 * Performs an area ultimate. The kitten hops to the battle centre, starts quake particles and a
 * camera shake, bounces once in place, and then deals magical damage to every other kitten on both
 * teams. A chain of timed coroutines runs each step, and a final pair stops and destroys both
 * particle systems. The caster's teammates take a quarter of the ultimate multiplier.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo {
	public class QuakeAttackAL : KittenAnimationLogic {
		private ParticleSystem Quake {
			get;
			set;
		}

		private ParticleSystem QuakeShockwave {
			get;
			set;
		}

		public QuakeAttackAL() {}

		public override void Run() {
			base.Run();

			StartCoroutine( LeapToCentre() );
		}

		private IEnumerator LeapToCentre() {
			float movingTime = 0.9F;

			SoundPlayer.PlaySound( SoundIdentifier.BOUNCE );

			Animator.CrossFade( "Roll", 0.15F, -1, 0.0F );
			Vector3 destination = BattleView.BattleCentre;
			KittenView.LookAt( destination );
			// The hop reaches height 25 and lasts 0.9 s; effects and the second bounce start only
			// after landing.
			KittenView.Hop( destination, 25.0F, movingTime );
			yield return new WaitForSeconds( movingTime );

			SoundPlayer.PlaySound( SoundIdentifier.HIT_THE_GROUND );
			SoundPlayer.PlaySound( SoundIdentifier.QUAKE );

			CreateQuakeEffects();

			StartCoroutine( SecondBounce() );
		}

		private void CreateQuakeEffects() {
			Cam.StartShake( 5.0F );
			FXPool.PlayGroundImpactBig( transform.position );
			Quake = CreateParticle( "Quake" );
			Quake.transform.position = BattleView.BattleCentre;

			QuakeShockwave = CreateParticle( "Quake Shockwave" );
			QuakeShockwave.transform.position = BattleView.BattleCentre;
			QuakeShockwave.Play();
		}

		private IEnumerator SecondBounce() {
			float movingTime = 0.575F;
			// Hopping to the current position gives a bounce in place.
			KittenView.Hop( transform.position, 10.0F, movingTime );
			yield return new WaitForSeconds( movingTime );

			Animator.CrossFade( "Ready To Pounce", 0.05F, -1, 0.0F );
			QuakeShockwave.Stop();
			
			// These two run in parallel: hits begin 0.35 s after the second landing, Quake stops
			// and idle begins at 1.2 s, and both particle systems are destroyed 1.5 s after that.
			StartCoroutine( HopBackWait() );
			StartCoroutine( HitAllEnemiesWait() );
		}

		private IEnumerator HitAllEnemiesWait() {
			yield return new WaitForSeconds( 0.35F );

			StartCoroutine( CallDoActionOnKittens( this.Kitten.AllEnemies, 0.165F ) );
			// DoActionOnKitten skips the caster, so passing both lists hits every other kitten in
			// them.
			StartCoroutine( CallDoActionOnKittens( this.Kitten.AllAllies, 0.165F ) );
		}
		
		protected override void DoActionOnKitten( IBattleKitten kitten, bool isLastKitten ) {
			if ( kitten == Kitten ) {
				return;
			}

			if ( kitten == null ) {
				return;
			}

			float damageMult = Kitten.UltimateMultiplier;
			// Teammates of the caster get a quarter of the multiplier. With an ultimate multiplier
			// of 2.0, enemies are hit with 2.0 and allies with 0.5.
			if ( kitten.Team.Kittens.Contains( Kitten ) ) {
				damageMult *= 0.25F;
			}

			BattleKittenView kittenView = ViewOfKitten( kitten );

			kittenView.SetRotationTarget( kittenView.OriginalRot );

			FXPool.PlayBasicHit( kittenView );
			kittenView.HitAnimationType = HitAnimationType.Default;
			this.Kitten.DoMagicalAttackTo( kitten, damageMult, true );
		}

		private IEnumerator HopBackWait() {
			yield return new WaitForSeconds( 1.2F );
			Quake.Stop();
			StartCoroutine( ReturnToIdle(  0.47F ) );

			StartCoroutine( RemoveQuakeEffectWait() );
		}

		private IEnumerator RemoveQuakeEffectWait() {
			yield return new WaitForSeconds( 1.5F );
			Destroy( Quake.gameObject );
			Destroy( QuakeShockwave.gameObject );
		}
	}
}
