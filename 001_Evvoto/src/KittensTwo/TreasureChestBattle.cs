/*
 * Drives the treasure chest shown after a battle. InitiateBattle places the chest above the battle
 * centre, and a chain of coroutines follows: a 0.6 s wait, a fall to the ground with impact
 * particles and sound, then a squash-and-stretch bounce. Once the bounce ends the chest can be
 * opened. Opening starts the finish delay and fans the rewards out as pickups, and the finish is
 * reported back to the BattleView.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class TreasureChestBattle : TreasureChest
	{
		[Inject]
		public IBattleStats BattleStats { get; set; }


		private int Region { get; set; }
		private BattleView BattleView { get; set; }

		public void InitiateBattle(TreatChestDef chest, ISoundPlayer soundPlayer, BattleView battleView)
		{
			Region = chest.Region;

			Initiate (soundPlayer);

			transform.localEulerAngles = new Vector3(0, 180f, 0);

			BattleView = battleView;
			// Starts 50 units up and 10 forward of the battle centre, so the fall routine has
			// height to drop from.
			transform.position = BattleView.BattleCentre + Vector3.forward * 10 + Vector3.up * 50f;

			StartCoroutine (ChestFallDelay());
		}

		protected override Texture[] GetTextures()
		{
			string[] colorStr = new string[6]{"Chest Region 1", "Chest Region 2", "Chest Region 3", "Chest Region 4", "Chest Region 5", "Chest Region 6"};
			// Region codes begin at 120001, so 120001 maps to index 0 and 120006 to index 5; any
			// other code falls outside the six-entry array.
			Texture[] chestTextures = new Texture[3]{GetChestTexture(colorStr[Region - 120001]), GetChestTexture(colorStr[Region - 120001]), GetChestTexture("Gold")};
			return chestTextures;
		}

		IEnumerator ChestFallDelay()
		{
			yield return new WaitForSeconds (0.6f);

			StartCoroutine (ChestFallRoutine ());
		}

		IEnumerator ChestFallRoutine()
		{
			// Drops at 275 units per second, so the 50-unit fall takes about 0.18 s; the last step
			// can pass below zero, which the next line snaps back to ground level.
			while (transform.position.y > 0)
			{
				transform.position -= Vector3.up * 275f * Time.deltaTime;
				yield return null;
			}

			transform.position = new Vector3 (transform.position.x, 0, transform.position.z);

			var impactInst = GameObjectsFactory.InstantiatePrefab (Evvoto.Framework.Path.ForParticlePrefab("Ground Impact Big"));
			impactInst.transform.position = transform.position;
			impactInst.GetComponent<ParticleSystem> ().Play ();

			SoundPlayer.PlaySound (SoundIdentifier.HIT_THE_GROUND);

			StartCoroutine (DeformRoutine ());
		}

		IEnumerator DeformRoutine()
		{
			bool deforming = true;

			float scaleX = 1f;
			float scaleY = 1f;
			float[] scaleYTargets = new float[] { 0.7f, 1.15f, 0.85f, 1.05f, 0.95f, 1f };

			int i = 0;
			while (deforming)
			{
				// Each later target eases in more slowly: 3.75 for the first squash, down to 1.25
				// for the final settle at 1.
				float deformSpeed = 3.75f - i * 0.5f;

				scaleY = Mathf.MoveTowards (scaleY, scaleYTargets [i], Time.deltaTime * deformSpeed);
				// Width moves opposite to height, so a 0.7 squash gives 1.3 width; both axes are
				// then scaled by the chest's base size of 11.
				scaleX = (1f + (1f - scaleY));

				var scaleXFinal = 11f * scaleX;
				transform.localScale = new Vector3 (scaleXFinal, 11f * scaleY, scaleXFinal);

				// Exact comparison works here because MoveTowards returns the target itself once
				// it is within one step.
				if(scaleY == scaleYTargets[i])
				{
					i++;
					if (i == scaleYTargets.Length)
					{
						deforming = false;
					}
				}

				yield return null;
			}

			CanBeOpened = true;
			StartCoroutine (ROUTINE_OPEN_DELAY);
		}

		IEnumerator SpawnAllLoot(Vector3 spawnPoint, Vector3 forwardDir)
		{
			int pickupTotal = BattleStats.Reward.LootsWonByOpeningTreatChest.Count;
			float timeBetweenEachPickup = 0.12f;
			float angleBetweenPickups = 20f;
			int pickupCurrent = 0;
			foreach (var loot in BattleStats.Reward.LootsWonByOpeningTreatChest)
			{
				// Fans pickups symmetrically around forwardDir: with three loots the offsets are
				// -20, 0 and 20 degrees. pickupTotal counts only loot entries, so the coin and
				// catnip pickups continue past the end of that fan.
				float angleOffset = (pickupCurrent * angleBetweenPickups) - (pickupTotal * angleBetweenPickups * 0.5f) + angleBetweenPickups * 0.5f;
				var pickupFacingDir = Quaternion.AngleAxis (angleOffset, Vector3.up) * forwardDir;

				SpawnPickup (loot.IconName, spawnPoint, pickupFacingDir);
				pickupCurrent++;

				yield return new WaitForSeconds (timeBetweenEachPickup);
			}

			if (BattleStats.Reward.CoinsWonByOpeningTreatChest > 0)
			{
				float angleOffset = (pickupCurrent * angleBetweenPickups) - (pickupTotal * angleBetweenPickups * 0.5f) + angleBetweenPickups * 0.5f;
				var pickupFacingDir = Quaternion.AngleAxis (angleOffset, Vector3.up) * forwardDir;

				SpawnPickup ("bk_icon_coins_sm", spawnPoint, pickupFacingDir);
				pickupCurrent++;

				yield return new WaitForSeconds (timeBetweenEachPickup);
			}

			if (BattleStats.Reward.CatnipWonByOpeningTreatChest > 0)
			{
				float angleOffset = (pickupCurrent * angleBetweenPickups) - (pickupTotal * angleBetweenPickups * 0.5f) + angleBetweenPickups * 0.5f;
				var pickupFacingDir = Quaternion.AngleAxis (angleOffset, Vector3.up) * forwardDir;

				SpawnPickup ("bk_icon_catnip_sm", spawnPoint, pickupFacingDir);
				pickupCurrent++;

				yield return new WaitForSeconds (timeBetweenEachPickup);
			}
		}

		protected override void ChestOpened()
		{
			StartCoroutine (ChestFinishDelay ());

			// Pickups spawn 5 units above the chest and face along negative z; the loot spawns at
			// the same time as the finish delay runs.
			StartCoroutine (SpawnAllLoot (transform.position + Vector3.up * 5, - Vector3.forward));
		}

		protected override void ChestFinished ()
		{
			BattleView.ChestFinished ();
		}
	}
}
