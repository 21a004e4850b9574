/*
 * Provides the shared flow for casts. Run starts BeginCasting, which picks a target for
 * single-enemy casts, plays the cast animation, turns the kitten and darkens the stage. The public
 * Cast_Secondary and CastOnSelf_Secondary methods route to DoActionOnKitten: once for a single
 * target, for each kitten in a list with 0.165 s gaps, or for the caster's neighbours and then the
 * caster. DoActionOnKitten plays the particle, sound and glow, and on the last kitten it lightens
 * the stage and schedules the return to idle. Subclasses override the properties to choose targets
 * and visuals, and extend DoActionOnKitten to apply the actual effect.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
	public class CastBuffAL : KittenAnimationLogic
	{
		public CastBuffAL()
		{

		}

		List<ParticleControl> BuffParticles { get; set; }

		public override void Run()
		{
			base.Run();
			BeginCasting();
		}

		protected virtual bool IsActingOnAllies
		{
			get { return true; }
		}

		protected virtual BuffTargetType BuffTargetType
		{
			get { return KittensTwo.BuffTargetType.SINGLE; }
		}
		
		protected virtual string BuffEffectName
		{
			// A null value means no particle is spawned for the target.
			get { return null; }
		}

		protected virtual SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_POWER_1; }
		}

		protected virtual GlowColour GlowColour
		{
			get { return GlowColour.YELLOW; }
		}

		protected virtual float ReturnToIdleWaitTime
		{
			get { return 1.0f; }
		}

		protected virtual bool DoesPlaySound
		{
			get { return true; }
		}

		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			BattleKittenView view = ViewOfKitten(kitten);

			// A kitten without a view, including the null passed for an empty list, still ends the
			// turn so the caster is not left mid-cast.
			if(view == null)
			{
				StartCoroutine(FinishTurnDelay());
				return;
			}

			if(BuffEffectName != null)
			{
				ParticleControl particle = CreateControlledParticle(BuffEffectName);
				particle.SetPosition(view.OriginalPos);
				particle.Play();
			}

			if(DoesPlaySound)
			{
				SoundPlayer.PlaySound(BuffSound);
			}

			view.Glow(GlowColour, 0.75f);

			// Only the final target ends the cast; earlier targets receive just the visuals.
			if(isLastKitten)
			{
				BuffParticles = null;
				StartCoroutine(FinishTurnDelay());

				// Enemy casts also switch the caster back to its idle animation shortly before the
				// turn finishes.
				if(IsActingOnAllies == false)
				{
					StartCoroutine(ReturnToIdleAnimationDelay());
				}
			}
		}
		
		public void Cast_Secondary()
		{
			if(BuffTargetType == KittensTwo.BuffTargetType.SINGLE)
			{
				DoActionOnKitten(EnemyKitten, true);
			}
			else if(BuffTargetType == KittensTwo.BuffTargetType.ALL)
			{
				// Cast_Secondary targets enemies. Target types other than SINGLE and ALL do
				// nothing here.
				StartCoroutine(CallDoActionOnKittens(Kitten.AllEnemies, 0.165f));
			}
		}

		protected virtual IBattleKitten KittenSelectedToCast
		{
			get { return Kitten; }
		}

		public virtual void CastOnSelf_Secondary()
		{
			if(BuffTargetType == KittensTwo.BuffTargetType.SINGLE)
			{
				DoActionOnKitten(KittenSelectedToCast, true);
			}
			else if(BuffTargetType == KittensTwo.BuffTargetType.ALL)
			{
				StartCoroutine(CallDoActionOnKittens(Kitten.AllAllies, 0.165f));
			}
			else
			{
				// For any other target type, the neighbours are handled first and the selected
				// kitten is marked last, so only that call ends the turn.
				CallDoActionOnAdjacentKittens(KittenSelectedToCast);
				DoActionOnKitten(KittenSelectedToCast, true);
			}
		}

		void BeginCasting()
		{
			if(IsActingOnAllies)
			{
				RunAnimation("Cast On Self Secondary", 0.15f);
			}
			else
			{
				if(BuffTargetType == KittensTwo.BuffTargetType.SINGLE)
				{
					// The random enemy is stored in EnemyView, so EnemyKitten in Cast_Secondary
					// and in subclasses refers to the same target.
					IBattleKitten kitten = Kitten.RandomEnemy;
					EnemyView = ViewOfKitten(kitten);

					// No view means there is no target, so the cast stops here without an
					// animation or darkening the stage.
					if(EnemyView == null)
					{
						KittenView.ReturnToIdle();
						return;
					}
				}

				RunAnimation("Cast Secondary", 0.15f);
			}

			// Only a single-enemy cast has one target to face; every other cast turns back to the
			// original rotation.
			if(IsActingOnAllies == false && BuffTargetType == KittensTwo.BuffTargetType.SINGLE)
			{
				KittenView.LookAt(EnemyView.OriginalPos);
			}
			else
			{
				KittenView.SetRotationTarget(KittenView.OriginalRot);
			}

			BFDebug.AssertNotNull(BattleView);
			BFDebug.AssertNotNull(KittenView);
			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);
		}

		IEnumerator ReturnToIdleAnimationDelay()
		{
			// With the default of 1.0 s, this fires after 0.6 s, which is 0.4 s before
			// FinishTurnDelay returns the kitten to idle.
			yield return new WaitForSeconds(ReturnToIdleWaitTime - 0.4f);
			KittenView.PlayIdleAnim();
		}

		IEnumerator FinishTurnDelay()
		{
			// The stage brightens at once, before the wait begins.
			BattleView.LightenStage(0.7f);
			yield return new WaitForSeconds(ReturnToIdleWaitTime);
			KittenView.ReturnToIdle();
		}
	}
}
