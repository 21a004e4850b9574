/*
 * Runs a sand storm ultimate that tries to blind every enemy. Run starts a dash coroutine and
 * creates the storm particle at the battle centre. The caster dashes there in 0.4 s, turns back to
 * its original rotation, starts digging and darkens the stage. A per-frame state machine then
 * speeds up the dig, plays the storm, rolls blind-or-miss for each enemy and slows down to a hop,
 * after which the stage lightens and the caster returns to idle. IsDigging is shared with the
 * dig-sound animation event.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class SandStormAttackAL : KittenAnimationLogic
	{
		private ParticleSystem SandStorm{ get; set; }
		/// <summary>
		/// True only while the Digging loop runs, so dig-animation events stop playing the DIG
		/// sound once the loop has ended.
		/// </summary>
		private bool IsDigging{ get; set; }



		public override void Run()
		{
			base.Run();

			StartCoroutine(MoveAndAttack());
			CreateSandStorm();
		}



		private void CreateSandStorm()
		{
			SandStorm = CreateParticle("Sand Storm");
			SandStorm.transform.position = BattleView.BattleCentre;
			// Tilts the storm 20° back on x and aligns it with the caster's original yaw. It is
			// only played later, in state 0 of Digging.
			SandStorm.transform.localEulerAngles = new Vector3(-20f, KittenView.OriginalRot, 0);
		}



		private System.Collections.IEnumerator MoveAndAttack()
		{
			float movingTime = 0.4f;
			KittenView.PlayDashAnim(movingTime);
			SoundPlayer.PlaySound(SoundIdentifier.DASH);

			Vector3 p = BattleView.BattleCentre;
			KittenView.LookAt(p);
			LeanTween.move(gameObject, p, movingTime).tweenType = LeanTweenType.linear;

			yield return new WaitForSeconds(movingTime);
			StartCoroutine(StartDigging());
		}



		private System.Collections.IEnumerator StartDigging()
		{
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Animator.SetFloat("Dig Speed", 1f);
			Animator.CrossFade("Dig", 0.05f);

			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.9f);
			
			yield return new WaitForSeconds(0.37f);
			StartCoroutine(Digging());
		}



		private System.Collections.IEnumerator Digging()
		{
			IsDigging = true;
			// State 0 waits 0.3 s, then plays the storm. State 1 ramps dig speed from 1 toward
			// 1.75 at 0.75 per second and, after 1.1 s, starts the enemy hits. State 2 eases the
			// speed toward 0.5 at 1.25 per second; going from 1.75 to 0.5 takes 1 s.
			int state = 0;
			float counter = 0f;
			float animSpeed = 1f;

			while (IsDigging)
			{
				counter += Time.deltaTime;
				
				if (state == 0)			// Initial sand twirl
				{
					if (counter >= 0.3f)
					{
						SandStorm.Play();
						SoundPlayer.PlaySound(SoundIdentifier.GUST_OF_WIND);
						counter = 0f;
						state = 1;
					}
				}
				
				else if (state == 1)		// Digging
				{
					animSpeed = Mathf.MoveTowards(animSpeed, 1.75f, Time.deltaTime * 0.75f);

					if (counter >= 1.1f)
					{
						// The hits run in their own coroutine, so the dig loop keeps slowing down
						// while enemies are handled.
						StartCoroutine(CallDoActionOnKittens(Kitten.AllEnemies, 0.165f));
						counter = 0f;
						state = 2;
					}
				}

				else if (state == 2)		// Slow to a hop
				{
					animSpeed = Mathf.MoveTowards(animSpeed, 0.5f, Time.deltaTime * 1.25f);

					// MoveTowards returns exactly the target once it is within one step, so this
					// exact comparison does end the loop.
					if (animSpeed == 0.5f)
					{
						IsDigging = false;
					}
				}

				Animator.SetFloat("Dig Speed", animSpeed);

				yield return null;
			}
			
			SandStorm.Stop();
			Animator.CrossFade("Rapid Tail End", 0.1f);
			BattleView.LightenStage(1f);
			StartCoroutine(HopBackDelay());
			Cam.SetToDefaultView(0.6f);
		}



		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			if (kitten == null)
			{
				return;
			}

			BattleKittenView targetView = ViewOfKitten(kitten);

			// BLIND OR MISS
			if (Random.Range(0, 100) < Kitten.UltimateChanceFor(kitten))
			{
				targetView.SetRotationTarget(targetView.OriginalRot);
				kitten.AddEffect(new BlindBE(kitten, 2));	
				targetView.Glow(GlowColour.YELLOW, 0.75f);

				ParticleControl particle = CreateControlledParticle("Debuff Blind");
				particle.SetPosition(targetView.OriginalPos);
				particle.Play();

				SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_POISON);
			}
			else
			{
				// The miss marker appears at the target's current Position, not at its original
				// position.
				BattleView.ShowMiss(targetView.Position);
			}
		}



		private System.Collections.IEnumerator HopBackDelay()
		{
			// After the tail-end animation, waits 0.75 s, then takes 0.47 s to return to idle.
			yield return new WaitForSeconds(0.75f);
			StartCoroutine(ReturnToIdle(0.47f));
		}



		// Animation triggers //
		public void SandStormAL_Dig()
		{
			if (IsDigging)
			{
				SoundPlayer.PlaySound(SoundIdentifier.DIG);
			}
		}
		//------------------------------- //
	}
}
