/*
 * Adds a rapid tail-slap flurry to the shared move-and-attack flow. After the approach, the kitten
 * plays a looping tail animation whose speed ramps up, and each hit callback deals physical damage
 * to the enemy. RapidTailAL_Hit shares the counter TailSlapCurrent with the speed-up coroutine,
 * which resets it. The eighth counted hit stops the speed-up, starts the slow-down and leads back
 * to idle.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo {
	public class RapidTailAttackAL : MoveAndAttackAnimationLogic {
		private const int TailSlapLimit = 8;
		private const string CONST_RoutineRapidTailAttack = "RapidTailAttack";

		private int TailSlapCurrent {
			get;
			set;
		}

		private float TailSpeed {
			get;
			set;
		}

		public RapidTailAttackAL() {}

		public void RapidTailAL_Hit() {
			// The first call, at count 0, only advances the counter. Calls at counts 1 to 8 deal
			// damage, so eight hits land and any later call only counts.
			if ( TailSlapCurrent > 0 && TailSlapCurrent <= TailSlapLimit ) {
				bool isLast = false;
				if ( TailSlapCurrent == TailSlapLimit ) {
					isLast = true;
					// The coroutine was started by name, and Unity stops a coroutine started that
					// way only through the same string.
					StopCoroutine( CONST_RoutineRapidTailAttack );
					StartCoroutine( RapidTailSlowDown() );
				}

				EnemyView.HitAnimationType = HitAnimationType.Default;
				this.Kitten.DoPhysicalAttackTo( EnemyKitten, Kitten.UltimateMultiplier, isLast );
				SoundPlayer.PlaySound( SoundIdentifier.ATTACK_HIT );
				EnemyView.LookAt( transform.position );
				FXPool.PlayBasicHit( EnemyView );
			}

			// The trail starts on the third call, when the counter reads 2, which is also the
			// second damaging hit.
			if ( TailSlapCurrent == 2 ) {
				KittenView.StartTrail( TrailType.TAIL );
			}

			TailSlapCurrent++;
		}

		protected override float TargetDistanceDecimal {
			get {return 1.0F;}
		}

		protected override float MovingTime {
			get {return 0.6F;}
		}
		
		protected override float WaitingTime {
			get {return 0.35F;}
		}

		protected override float DashDustTime {
			get {return 0.6F;}
		}

		protected override float AttackRange {
			get { return 8.7F;}
		}

		protected override void EndMoveAndAttack() {
			base.EndMoveAndAttack();

			BattleView.HighlightKitten( KittenView );
			BattleView.DarkenStage( 0.65F );
			KittenView.SetExpression( ExpressionType.CHEEKY );
			Animator.CrossFade( "Rapid Tail", 0.2F, -1, 0.0F );
			
			// Starting by string runs RapidTailAttack up to its first yield at once, so
			// TailSlapCurrent is reset to 0 before any hit callback arrives.
			StartCoroutine( CONST_RoutineRapidTailAttack );
		}

		private IEnumerator RapidTailAttack() {
			float counter = 0.0F;
			TailSlapCurrent = 0;

			while ( true ) {
				counter += Time.deltaTime;
				// Speed grows by 1.5 per second and is clamped to 0.2–2.0: at 0.5 s it is 0.75,
				// and it reaches 2.0 after about 1.33 s.
				TailSpeed = counter*1.5F;
				TailSpeed = Mathf.Clamp( TailSpeed, 0.2F, 2.0F );
				Animator.SetFloat( "Tail Speed", TailSpeed );

				yield return null;
			}
		}

		private IEnumerator RapidTailSlowDown() {
			bool isSlapping = true;
			while ( isSlapping ) {
				if ( TailSpeed > 0.0F ) {
					// Eases toward 0.25 at 4 per second, so from 2.0 it takes about 0.44 s. The
					// exact check below works because MoveTowards returns the target once it is
					// within one step.
					TailSpeed = Mathf.MoveTowards( TailSpeed, 0.25F, Time.deltaTime*4.0F );
					Animator.SetFloat( "Tail Speed", TailSpeed );

					if ( TailSpeed == 0.25F ) {
						isSlapping = false;
					}
				}

				yield return null;
			}

			KittenView.EndTrail( TrailType.TAIL );
			KittenView.SetExpression( ExpressionType.NORMAL );
			Animator.CrossFade( "Rapid Tail End", 0.1F, -1, 0.0F );

			StartCoroutine( RapidTailEnd() );
			BattleView.LightenStage( 0.65F );
		}

		private IEnumerator RapidTailEnd() {
			yield return new WaitForSeconds( 0.45F );
			StartCoroutine( ReturnToIdle(  0.47F ) );
		}
	}
}
