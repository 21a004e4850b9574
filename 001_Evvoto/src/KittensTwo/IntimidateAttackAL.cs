/*
 * Plays a hiss that lowers every enemy's defence. Run starts the Intimidate animation, creates the
 * spine effect above the caster and schedules cleanup at 1.75 s. IntimidateAttackAL_Intimidate
 * plays the spines and hiss, and 0.2 s later starts DoActionOnKitten for each enemy. The spine
 * effect is stopped after 0.7 s and destroyed when the caster returns to idle.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo{

	public class IntimidateAttackAL : KittenAnimationLogic {

		//***************************************************
		// Properties
		//***************************************************
		private ParticleSystem IntimidateSpines { get; set; }


		//***************************************************
		// Methods
		//***************************************************
		public override void Run()
		{
			base.Run();

			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Animator.CrossFade("Intimidate", 0.05f, -1, 0);

			StartCoroutine(ReturnToIdleDelay());

			IntimidateSpines = CreateParticle("Intimidate Spines");
			// Placed 5.5 units above the caster, scaled by its size. For example, a scale of 2
			// gives 11 units.
			IntimidateSpines.transform.position = KittenView.OriginalPos + Vector3.up * 5.5f * KittenView.KittenScale;

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.425f);
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			// A null kitten is skipped so the rest of the enemy sequence can continue.
			if (kitten == null) {
				return;
			}
			BattleKittenView kittenView = ViewOfKitten(kitten);

			// The multiplier is scaled to a whole number. For example, 1.5 gives 150, and 1.234
			// gives 123 after truncation.
			int damageDefenceDeBuff = (int)(100 * Kitten.UltimateMultiplier);
			kitten.AddEffect(new DefenseDeBuffBE(kitten, 1, damageDefenceDeBuff));

			kittenView.PlayScaredAnim();
			kittenView.Glow(GlowColour.BLUE, 0.75f);
			SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_DEF);
			ParticleControl defDeBuffParticle = CreateControlledParticle("Debuff Defence");
			// The defence debuff effect is placed at the target's original position.
			defDeBuffParticle.SetPosition(kittenView.OriginalPos);
			defDeBuffParticle.Play();
		}

		public void IntimidateAttackAL_Hop() {
			SoundPlayer.PlaySound(SoundIdentifier.BOUNCE);
		}
		public void IntimidateAttackAL_Intimidate() {
			StartCoroutine(IntimidateAllEnemiesWait());

			// IntimidateSpines is only created in Run, so this must come after Run.
			IntimidateSpines.Play();
			KittenView.SetExpression(ExpressionType.ANGRY);
			StartCoroutine(StopIntimidateSpinesDelay());
			SoundPlayer.PlaySound(SoundIdentifier.CAT_HISS);
		}

		private IEnumerator StopIntimidateSpinesDelay() {
			yield return new WaitForSeconds(0.7f);
			KittenView.SetExpression(ExpressionType.NORMAL);
			IntimidateSpines.Stop();
		}
	
		private IEnumerator IntimidateAllEnemiesWait() {
			yield return new WaitForSeconds(0.20f);
			// Hands all enemies to CallDoActionOnKittens with 0.165f, and brightens the stage at
			// the same moment.
			StartCoroutine(CallDoActionOnKittens(Kitten.AllEnemies, 0.165f));
			BattleView.LightenStage(0.6f);
		}

		private IEnumerator ReturnToIdleDelay() {
			yield return new WaitForSeconds(1.75f);
			// The spines are destroyed here whether or not they have stopped, and then the caster
			// returns to idle.
			Destroy(IntimidateSpines.gameObject);
			KittenView.ReturnToIdle();
		}
	}
}
