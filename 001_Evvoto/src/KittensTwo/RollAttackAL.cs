/*
 * Performs a rolling ultimate on one random enemy. The kitten bounces in place, dashes to the
 * enemy behind a pulsing speed-streak effect, deals physical damage and bounces back to idle. A
 * named coroutine drives the streak: each frame it pulses the length, eases the alpha and moves
 * the streak ahead of the kitten. KillZoom switches the streak to a fade, and the coroutine
 * destroys the object and stops itself once alpha reaches zero.
 */
using System.Collections;
using UnityEngine;

using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class RollAttackAL : KittenAnimationLogic {
		/// <summary>
		/// LengthMax multiplies LengthDefault, so the streak's Y scale pulses between 18 and 24.75.
		/// AlphaMult caps the shown alpha at 0.625, and UpdateDisplay halves that again.
		/// </summary>
		private const float WidthDefault = 12.0F;
		private const float LengthDefault = 18.0F;
		private const float AlphaMult = 0.625F;
		private const float LengthMax = 1.375F;

		private const string ROUTINE_ZOOM_UPDATE = "ZoomUpdate";
		private GameObject Zoom;

		private float Alpha {
			get;
			set;
		}
		private float AlphaTarget {
			get;
			set;
		}
		private float AlphaSpeed {
			get;
			set;
		}
		private float Length {
			get;
			set;
		}
		private float LengthTarget {
			get;
			set;
		}
		private float LengthSpeed {
			get;
			set;
		}
		private bool IsFading {
			get;
			set;
		}

		public RollAttackAL() {}

		public override void Run() {
			base.Run();
			
			StartCoroutine( BounceInPlace() );
		}

		private IEnumerator BounceInPlace() {
			IBattleKitten enemy = this.Kitten.RandomEnemy;
			EnemyView = ViewOfKitten( enemy );

			// With no enemy view, the kitten returns to idle and the coroutine ends before any
			// effect is made.
			if ( EnemyView == null ) {
				KittenView.ReturnToIdle();
				yield break;				
			}

			BattleView.HighlightKitten( KittenView );
			BattleView.DarkenStage( 0.5F );

			Animator.CrossFade( "Roll", 0.15F, -1, 0.0F );

			KittenView.LookAt( EnemyView.OriginalPos );

			SoundPlayer.PlaySound( SoundIdentifier.BOUNCE );

			float movingTime = 0.7F;
			// Hopping to its own home position gives a 0.7 s bounce in place.
			KittenView.Hop( KittenView.OriginalPos, 10.0F, movingTime );

			yield return new WaitForSeconds( movingTime );

			FXPool.PlayGroundImpact( transform.position );

			StartCoroutine( RollAttack() );
		}

		private IEnumerator RollAttack() {
			CreateZoomEffect();

			float attackRange = 3.0F;
			// Targets a point at attack range 3 from the enemy; the dash reaches it in 0.25 s, the
			// same time given to the dash dust.
			Vector3 p = KittenView.GetTargetDestination( attackRange, 1.0F, EnemyView );

			float movingTime = 0.25F;
			KittenView.StartDashDust( movingTime );

			SoundPlayer.PlaySound( SoundIdentifier.BOOST );

			LeanTween.move( gameObject, p, movingTime );

			yield return new WaitForSeconds( movingTime );

			// KillZoom only starts a fade instead of destroying the streak, so the streak keeps
			// following the kitten while its alpha falls.
			KillZoom();
			EnemyView.HitAnimationType = HitAnimationType.Default;
			this.Kitten.DoPhysicalAttackTo( EnemyKitten, Kitten.UltimateMultiplier, true );

			SoundPlayer.PlaySound( SoundIdentifier.ATTACK_HIT_HEAVY );

			EnemyView.LookAt( transform.position );
			FXPool.PlayHeavyHit( EnemyView );
			Cam.StartShake( 2.25F );
			BattleView.LightenStage( 0.65F );
			StartCoroutine( BounceBack() );
		}
		
		private IEnumerator BounceBack() {
			float movingTime = 0.7F;
			// Hops 7.5 units back against the facing direction over 0.7 s.
			Vector3 p = transform.position - KittenView.FacingDirection * 7.5F;
			KittenView.Hop( p, 10.0F, movingTime );

			yield return new WaitForSeconds( movingTime );

			FXPool.PlayGroundImpact( transform.position );
			Animator.CrossFade( "Ready To Pounce", 0.05F, -1, 0.0F );

			StartCoroutine( ReturnToIdleDelay() );
		}

		private IEnumerator ReturnToIdleDelay() {
			yield return new WaitForSeconds( 0.2F );
			StartCoroutine( ReturnToIdle( 0.47F ) );
		}

		private void CreateZoomEffect() {
			Zoom = CreateEffect( "Zoom" );
			Zoom.transform.localEulerAngles = new Vector3( 270.0F, KittenView.FacingRotationY, 0.0F );
			
			// Alpha is not reset here. It continues from its last value, which is 0 on first use
			// and after a finished fade, then rises at 10 per second and reaches 1 in about 0.1 s.
			Length = 1.0F;
			LengthTarget = LengthMax;
			LengthSpeed = 10.0F;
			AlphaTarget = 1.0F;
			AlphaSpeed = 10.0F;
			IsFading = false;

			UpdateDisplay();

			StartCoroutine( ROUTINE_ZOOM_UPDATE );
		}

		private IEnumerator ZoomUpdate() {
			while ( true ) {
				
				Length = Mathf.MoveTowards( Length, LengthTarget, Time.deltaTime * LengthSpeed );
				Alpha = Mathf.MoveTowards( Alpha, AlphaTarget, Time.deltaTime * AlphaSpeed );

				// Each half-pulse between 1 and 1.375 takes about 0.0375 s at speed 10. The exact
				// comparisons work because MoveTowards lands exactly on its target.
				if ( Length == LengthMax ) {
					LengthTarget = 1.0F;
				} else {
					if ( Length == 1.0F ) {
						LengthTarget = LengthMax;
					}
				}

				UpdateDisplay();

				// After KillZoom, alpha falls at 4 per second, so from 1 the streak fades and is
				// destroyed about 0.25 s later.
				if ( Alpha == 0.0F && IsFading ) {
					Destroy( Zoom.gameObject );
					StopCoroutine( ROUTINE_ZOOM_UPDATE );
				}

				yield return null;
			}
		}

		private void UpdateDisplay() {
			float length = Length * LengthDefault;
			Zoom.transform.localScale = new Vector3( WidthDefault, length, WidthDefault );

			float alpha = Alpha * AlphaMult;
			// The shown alpha is Alpha × 0.625 × 0.5, at most 0.3125 in the tint colour.
			Zoom.GetComponent<Renderer>().material.SetColor( "_TintColor", new Color( 0.5F, 0.5F, 0.5F, alpha*0.5F ) );
			
			// Recomputed every frame so the streak stays 7.15 units ahead of the kitten and 4.6
			// units up during the dash.
			Zoom.transform.position = transform.position + KittenView.FacingDirection*7.15F + Vector3.up*4.6F;
		}

		public void KillZoom() {
			// The guard stops repeated calls from resetting the fade target or speed.
			if ( !IsFading ) {
				IsFading = true;
				AlphaTarget = 0.0F;
				AlphaSpeed = 4.0F;
			}
		}
	}
}
