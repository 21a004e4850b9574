/*
 * Runs a physical ultimate built on MoveAndAttackAnimationLogic, whose movement is tuned by the
 * overridden values. When the base movement ends, the caster rolls and hops high toward the enemy.
 * SlamRoutine watches the caster's height every frame: it switches to the slam animation above
 * 13.5 and triggers the hit below 5.5 on the way down. The hit damages the enemy, may stun the
 * caster, and 0.25 s later strikes adjacent kittens for half power. The caster then hops back, its
 * particles are destroyed, and it returns to idle.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class SlamAttackAL : MoveAndAttackAnimationLogic
	{
		private ParticleSystem SpeedLines{ get; set; }
		private ParticleSystem QuakeShockwave{ get; set; }



		/// <summary>
		/// Tuning values that the base move-and-attack sequence reads.
		/// </summary>
		protected override float TargetDistanceDecimal
		{
			get { return 0.5f; }
		}
		
		protected override float MovingTime
		{
			get { return 0.4f; }
		}
		
		protected override float WaitingTime
		{
			get { return 0.4f; }
		}
		
		protected override float DashDustTime
		{
			get { return 0.4f; }
		}
		
		protected override float AttackRange
		{
			get { return 0f; }
		}

		protected override LeanTweenType MovementTween
		{
			get { return LeanTweenType.linear; }
		}



		protected override void EndMoveAndAttack()
		{
			base.EndMoveAndAttack();
			// The base finishes its movement first; the hop-and-slam chain then takes over.
			StartCoroutine(HopAndSlam());
		}



		protected override void DoActionOnAdjacentKitten(IBattleKitten kitten, bool isKittenOnTheLeft)
		{
			BattleKittenView targetView = ViewOfKitten(kitten);
			targetView.HitAnimationType = HitAnimationType.Default;
			// Adjacent kittens take a physical attack at half the ultimate multiplier, with a
			// default hit reaction and a basic hit effect.
			Kitten.DoPhysicalAttackTo(targetView.Kitten, Kitten.UltimateMultiplier * 0.5f, true, false);
			targetView.SetRotationTarget(targetView.OriginalRot);
			FXPool.PlayBasicHit(targetView);
		}



		private System.Collections.IEnumerator HopAndSlam()
		{
			CreateSlamEffects();
			
			float movingTime = 0.8f;
			RunAnimation("Roll", 0.05f);

			Vector3 p = KittenView.GetTargetDestination(-2.85f, 1f, EnemyView);
			SoundPlayer.PlaySound(SoundIdentifier.BOUNCE);
			// Hops with height 15 over 0.8 s. SlamRoutine runs alongside it, while this coroutine
			// stops the speed lines on its own timer.
			KittenView.Hop(p, 15f, movingTime);
			StartCoroutine(SlamRoutine());

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.55f);

			yield return new WaitForSeconds(movingTime);		
			SpeedLines.Stop();
			StartCoroutine(HopBackDelay());
		}



		private void CreateSlamEffects()
		{
			SpeedLines = CreateParticle("Falling Speed Lines");
			SpeedLines.transform.SetParent(transform);
			SpeedLines.transform.localPosition = new Vector3(0, -5f, 0);
			SpeedLines.transform.localEulerAngles = new Vector3(270.0f, 0.0f, 0.0f);
			SpeedLines.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			QuakeShockwave = CreateParticle("Quake Shockwave");
		}



		private System.Collections.IEnumerator SlamRoutine()
		{
			// A two-step latch: the hit check is only armed after the caster has risen above 13.5,
			// so the drop below 5.5 can only trigger on the way down. The loop keeps polling until
			// both heights have been crossed.
			bool slamHit = false;
			bool onTheWayDown = false;
			float hitY = 5.5f;
			float slamAnimY = 13.5f;

			while (!slamHit)
			{
				if (onTheWayDown)
				{
					if (transform.position.y < hitY)
					{
						QuakeShockwave.transform.position = EnemyView.OriginalPos;
						QuakeShockwave.Play();
						
						slamHit = true;
					}
				}
				else
				{
					if (transform.position.y > slamAnimY)
					{
						RunAnimation("Slam", 0.4f);
						SpeedLines.Play();
						SoundPlayer.PlaySound(SoundIdentifier.BOOST);

						onTheWayDown = true;
					}
				}
				yield return null;
			}

			SlamHit();
		}



		private void SlamHit()
		{
			int rng = Random.Range(0, 100);
			// Rolls 0–49 of 0–99 give a 50% chance; the StunBE is added to the caster itself, not
			// to the enemy.
			if (rng < 50)
			{
				Kitten.AddEffect(new StunBE(Kitten, 2));
			}

			// Set before the attack, so the enemy plays the squashed reaction.
			EnemyView.HitAnimationType = HitAnimationType.Squashed;
			Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);

			Cam.StartShake(4.2f);
			SoundPlayer.PlaySound(SoundIdentifier.HIT_THE_GROUND);
			SoundPlayer.PlaySound(SoundIdentifier.FLATTEN);
			EnemyView.LookAt(transform.position);
			FXPool.PlayBasicHit(EnemyView);

			FXPool.PlayGroundImpactBig(transform.position);

			// Adjacent kittens are hit 0.25 s after the main impact.
			StartCoroutine(HitLeftAndRightTargetsDelay());
		}



		private System.Collections.IEnumerator HitLeftAndRightTargetsDelay()
		{
			yield return new WaitForSeconds(0.25f);
			CallDoActionOnAdjacentKittens(EnemyKitten);
		}



		private System.Collections.IEnumerator HopBackDelay()
		{
			yield return new WaitForSeconds(0.5f);
			
			QuakeShockwave.Stop();
			BattleView.LightenStage(0.7f);
			StartCoroutine(HopBack());
		}



		private System.Collections.IEnumerator HopBack()
		{
			float movingTime = 0.5f;
			RunAnimation("Roll", 0.05f);

			// Lands 11.5 units back along the caster's facing, on the ground plane.
			Vector3 p = transform.position - KittenView.FacingDirection * 11.5f;
			p.y = 0;
			KittenView.Hop(p, 7.5f, movingTime);
			
			yield return new WaitForSeconds(movingTime);
			
			FXPool.PlayGroundImpact(transform.position);
			RunAnimation("Ready To Pounce", 0.05f);

			StartCoroutine(ReturnToIdleDelay());
		}



		private System.Collections.IEnumerator ReturnToIdleDelay()
		{
			yield return new WaitForSeconds(0.23f);
			
			// The speed lines and shockwave are destroyed only here, 0.23 s after landing,
			// followed by a 0.47 s return to idle.
			Destroy(SpeedLines.gameObject);
			Destroy(QuakeShockwave.gameObject);
			StartCoroutine(ReturnToIdle(0.47f));
		}
	}
}
