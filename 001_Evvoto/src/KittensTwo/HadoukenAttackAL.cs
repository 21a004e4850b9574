/*
 * Plays a charged projectile ultimate against one random enemy. Run faces the enemy and starts the
 * charge animation and two coroutines: one pins the charge effect between the front paws, and one
 * triggers the throw after 0.7 s. HadoukenAttackAL_Cast stops the charge and flies the projectile
 * to the enemy, and the impact damages that enemy at full multiplier and its neighbours at half.
 * The three particle systems are created in Run and destroyed together 0.5 s after impact.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo{

	public class HadoukenAttackAL : KittenAnimationLogic {

		/// <summary>
		/// Used with the string overloads of StartCoroutine and StopCoroutine. It must match the
		/// HadoukenCharging method name so that Cast can stop that endless loop.
		/// </summary>
		private const string HADOUKEN_CHARGING = "HadoukenCharging";

		//***************************************************
		// Properties
		//***************************************************
		private ParticleSystem		Hadouken { get; set; }
		private ParticleSystem		HadoukenChargeUp { get; set; }
		private ParticleSystem		HadoukenImpact { get; set; }


		//***************************************************
		// Methods
		//***************************************************
		public override void Run()
		{
			base.Run();
			
			IBattleKitten enemyKitten = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(enemyKitten);
			// With no enemy view, the caster goes straight back to idle and none of the effects
			// are created.
			if (EnemyView == null) {
				KittenView.ReturnToIdle();
				return;
			}
			KittenView.LookAt(EnemyView.OriginalPos);

			Animator.CrossFade("Hadouken Charge Up", 0.2f, -1, 0);

			CreateHadouken();
			SoundPlayer.PlaySound(SoundIdentifier.HADOUKEN_CHARGE);
			StartCoroutine(HADOUKEN_CHARGING);
			StartCoroutine(HadoukenChargeUpWait());

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(1.0f);
		}

		protected override void DoActionOnAdjacentKitten (IBattleKitten kitten, bool isKittenOnTheLeft)
		{
			BattleKittenView kittenView = ViewOfKitten(kitten);
			kittenView.HitAnimationType = HitAnimationType.Default;
			// Neighbours take half of the ultimate multiplier. For example, 2.0 gives 1.0.
			Kitten.DoMagicalAttackTo(kittenView.Kitten, Kitten.UltimateMultiplier * 0.5f, true, false);
			kittenView.LookAt(KittenView.OriginalPos);
			FXPool.PlayBasicHit(kittenView);
		}

		public void HadoukenAttackAL_Cast() {
			SoundPlayer.PlaySound(SoundIdentifier.HADOUKEN_LAUNCH);
			// Must come before moving the projectile, otherwise HadoukenCharging would keep
			// dragging the charge effect to the paws.
			StopCoroutine(HADOUKEN_CHARGING);
			HadoukenChargeUp.Stop();
			// The projectile launches from wherever the charge effect last sat between the paws.
			// This relies on Run having created both effects.
			Hadouken.transform.position = HadoukenChargeUp.transform.position;
			StartCoroutine(HadoukenFlyToEnemy());
		}

		public void HadoukenAttackAL_End() {
			KittenView.SetExpression(ExpressionType.NORMAL);
		}

		private void CreateHadouken() {
			Hadouken = CreateParticle("Hadouken");
			// Tilted 270° on X and turned to the caster's facing.
			Hadouken.transform.localEulerAngles = new Vector3(270f, KittenView.FacingRotationY, 0f);

			HadoukenChargeUp = CreateParticle("Hadouken Charge Up");

			HadoukenImpact = CreateParticle("Hadouken Impact");
			// Turned 180° from the caster's facing.
			HadoukenImpact.transform.localEulerAngles = new Vector3(0, KittenView.FacingRotationY + 180, 0);
		}

		private void DestroyHadouken() {
			Destroy(Hadouken.gameObject);
			Destroy(HadoukenChargeUp.gameObject);
			Destroy(HadoukenImpact.gameObject);
		}

		private IEnumerator HadoukenCharging() {
			// Looks up the left and right front foot bones by their full hierarchy path under this
			// object. The loop below uses their positions every frame.
			Transform pawLeft = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_L/BONE_leg_FL_0/BONE_leg_FL_1/BONE_foot_FL");
            Transform pawRight = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1/BONE_foot_FR");

			while(true) {
				// The midpoint of the two paws. For example, paws at x = 1 and x = 3 place the
				// effect at x = 2.
				Vector3 averagePawPosition = (pawLeft.position + pawRight.position) * 0.5f;
				HadoukenChargeUp.transform.position = averagePawPosition;
				yield return null;
			}
		}

		private IEnumerator HadoukenChargeUpWait() {
			HadoukenChargeUp.Play();
			yield return new WaitForSeconds(0.7f);
			LaunchHadouken();
		}

		private void LaunchHadouken() {
			Animator.CrossFade("Hadouken", 0.05f);
		}

		private IEnumerator HadoukenFlyToEnemy() {
			Hadouken.Play();
			bool hasHitEnemy = false;
			Vector3 targetPoint = KittenView.GetTargetDestination(0, 1f, EnemyView);
			// Keeps the projectile's current height so it travels level toward the target.
			targetPoint.y = Hadouken.transform.position.y;
			float hadoukenSpeed = 45f;
			while (!hasHitEnemy) {
				// At 45 units per second, a 9-unit gap takes about 0.2 s. MoveTowards lands
				// exactly on the target on the last step, so the equality check ends the loop.
				Hadouken.transform.position = Vector3.MoveTowards(Hadouken.transform.position, targetPoint, Time.deltaTime * hadoukenSpeed);
				if (Hadouken.transform.position == targetPoint) {
					hasHitEnemy = true;
				}
				yield return null;
			}
			HadoukenHitEnemy();
		}

		private void HadoukenHitEnemy() {
			Cam.StartShake(2.25f);
			BattleView.LightenStage(0.5f);
			SoundPlayer.PlaySound(SoundIdentifier.HADOUKEN_IMPACT);
			Hadouken.Stop();
			HadoukenImpact.transform.position = Hadouken.transform.position;
			HadoukenImpact.Play();
			EnemyView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoMagicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
			EnemyView.LookAt(KittenView.OriginalPos);

			FXPool.PlayHeavyHit(EnemyView);
			// The splash damage to neighbours happens on the same frame as the main hit.
			CallDoActionOnAdjacentKittens(EnemyKitten);
			StartCoroutine(HadoukenFinishDelay());
		}

		private IEnumerator HadoukenFinishDelay() {
			yield return new WaitForSeconds(0.5f);
			DestroyHadouken();
			KittenView.ReturnToIdle();
		}
	}
}
