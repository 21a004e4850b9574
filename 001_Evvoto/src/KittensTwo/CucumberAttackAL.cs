/*
 * Runs a scare ultimate on one random enemy. Run faces the caster to the enemy, starts the cast
 * clip and darkens the stage. The clip's Cast_Ultimate event spawns a cucumber near the enemy;
 * 0.6s later the enemy looks at it. After another 0.4s a single chance roll either applies two
 * different debuffs out of three, each for 2 turns, or shows a miss. Either way the cucumber
 * blinks after 0.75s and is destroyed 0.5s later, and the caster returns to idle 1s after the
 * roll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class CucumberAttackAL : KittenAnimationLogic
	{		
		public CucumberAttackAL () 
		{
		}

		//
		// VARIABLES
		// 
		
		private GameObject Cucumber { get; set; }
		private MeshDefinition CucumberMesh { get; set; }

		//
		// RUN
		//
		
		public override void Run ()
		{
			base.Run ();
			
			IBattleKitten target = Kitten.RandomEnemy;
			EnemyView = ViewOfKitten(target);
			if (EnemyView == null)
			{
				KittenView.ReturnToIdle();
				return;
			}
			KittenView.LookAt(EnemyView.OriginalPos);
			Animator.CrossFade("Cast Ultimate", 0.15f);
			
			BattleView.HighlightKitten(KittenView);
			BattleView.DarkenStage(0.5f);
		}
		
		//
		// ANIMATION EVENT TOUCHED
		//
		
		public void Cast_Ultimate ()
		{
			EnemyView.SetRotationTarget(EnemyView.OriginalRot);
			
			CreateCucumber();
			// The cucumber sits 9 units opposite the enemy's facing direction and 1.1 up, so the
			// enemy has to turn to look at it.
			Cucumber.transform.position = EnemyView.OriginalPos - EnemyView.FacingDirection * 9f + Vector3.up * 1.1f;
			FXPool.PlayPuffOfSmoke(Cucumber.transform.position);

			SoundPlayer.PlaySound(SoundIdentifier.TRANSFORM_2);

			StartCoroutine(EnemyLookAtCucumberDelay());
		}
		
		//
		// CUCUMBER EFFECT
		//
		
		private void CreateCucumber ()
		{
			Cucumber = CreateEffect("Cucumber");
			Renderer r = Cucumber.GetComponent<Renderer>();
			CucumberMesh = new MeshDefinition(r, GetEffectTexture("Cucumber"), MeshMaterialType.TOON_OPAQUE);
			CucumberMesh.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);
			// This is a fixed world rotation, independent of where the enemy faces.
			Cucumber.transform.eulerAngles = new Vector3(270f, 90f, 0f);
		}
		
		//
		// COROUTINES
		// 
		
		private IEnumerator EnemyLookAtCucumberDelay ()
		{
			yield return new WaitForSeconds(0.6f);
			KittenView.PlayIdleAnim();
			EnemyView.LookAt(Cucumber.transform.position);
			StartCoroutine(EnemyReactToCucumberDelay());
		}
		
		private IEnumerator EnemyReactToCucumberDelay ()
		{
			yield return new WaitForSeconds(0.4f);
			
			// The roll uses the enemy's chance value against a 0 to 99 result.
			if (UnityEngine.Random.Range(0, 100) < Kitten.UltimateChanceFor(EnemyKitten))
			{
				// This is a pool of three debuff ids; removing each picked id guarantees the two
				// debuffs differ.
				List<int> debuffList = new List<int>();
				debuffList.Add(0);
				debuffList.Add(1);
				debuffList.Add(2);
				for (int i = 0; i < 2; i++)
				{
					// The int Range excludes Count, so the first pick draws from 3 entries and the
					// second from the remaining 2.
					int randomDebuff = UnityEngine.Random.Range(0, debuffList.Count);
					// For example, index 1 first gives id 1 (blind) and leaves [0, 2]; index 1
					// again then gives id 2 (sleep).
					int debuffFound = debuffList[randomDebuff];
					
					// DEBUFF BATTLE EFFECTS
					string debuffStr = null;
					// Every branch below overwrites this default.
					SoundIdentifier debuffSound = SoundIdentifier.DEBUFF_STUN;
					
					// STUN
					if (debuffFound == 0)
					{
						EnemyKitten.AddEffect(new StunBE(EnemyKitten, 2u));
						debuffStr = "Debuff Stun";
						debuffSound = SoundIdentifier.DEBUFF_STUN;
					}
					// BLIND
					else if (debuffFound == 1)
					{
						EnemyKitten.AddEffect(new BlindBE(EnemyKitten, 2u));
						debuffStr = "Debuff Blind";
						debuffSound = SoundIdentifier.DEBUFF_POISON;
					}
					// SLEEP
					else
					{
						EnemyKitten.AddEffect(new SleepBE(EnemyKitten, 2u));
						debuffStr = "Debuff Stun";
						debuffSound = SoundIdentifier.DEBUFF_STUN;
					}
					
					// SHOW DEBUFF TEXT
					// NOTE : only the last debuff is shown so that sounds and particles don't play at the same time
					if (i == 1)
					{						
						ParticleControl particleEffect = CreateControlledParticle(debuffStr);
						particleEffect.SetPosition(EnemyView.OriginalPos);
						particleEffect.Play();
						
						SoundPlayer.PlaySound(debuffSound);
					}
					
					// Remove matches by value, and the ids are unique, so only the picked entry is
					// dropped.
					debuffList.Remove(debuffFound);
				}

				SoundPlayer.PlaySound(SoundIdentifier.CAT_HURT_2);
				EnemyView.PlayScaredAnim();
				EnemyView.Flash(MeshFXFlashColour.WHITE, 3);
			}
			else
			{
				BattleView.ShowMiss(EnemyView.Position);
			}
			
			// These run on both hit and miss, so cleanup and the idle return never depend on the
			// roll.
			StartCoroutine(ReturnToIdleDelay());
			StartCoroutine(CucumberStartFadingDelay());
			BattleView.LightenStage(0.7f);
		}
		
		private IEnumerator CucumberStartFadingDelay ()
		{
			yield return new WaitForSeconds(0.75f);
			BlinkFX cucumberBlink = Cucumber.AddComponent<BlinkFX>();
			cucumberBlink.Run(CucumberMesh, 999);
			StartCoroutine(RemoveCucumber());
		}
		
		private IEnumerator RemoveCucumber ()
		{
			yield return new WaitForSeconds(0.5f);
			UnityEngine.Object.Destroy(Cucumber.gameObject);
			// The mesh reference is dropped together with the destroyed cucumber.
			CucumberMesh = null;
		}
		
		private IEnumerator ReturnToIdleDelay ()
		{
			yield return new WaitForSeconds(1f);
			EnemyView.SetRotationTarget(EnemyView.OriginalRot);
			// The enemy's rotation is restored here, 1s after the roll.
			KittenView.ReturnToIdle();
		}
	}
}
