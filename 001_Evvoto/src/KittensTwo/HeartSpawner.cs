/*
 * Spawns one or two heart pickups in a fan around a direction. SpawnRandomNumberOfHearts picks the
 * count, the SpawnHearts coroutine spaces the hearts in time and angle, and SpawnPickup
 * instantiates each prefab and starts it with Pickup.Run.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using System.Collections;
	using Evvoto.Framework;
	
	public class HeartSpawner : InjectedView
	{
		public void SpawnRandomNumberOfHearts(Vector3 spawnPoint, Vector3 forwardDir)
		{
			int hearts = 0;

			float chance = Random.value;

			// Random.value lies in [0, 1], so the constant is the probability of two hearts; any
			// other roll gives one.
			if (chance < Constants.Battle.ChanceToSpawn2Hearts)
			{
				hearts = 2;
			}
			else
			{
				hearts = 1;
			}

			if (hearts > 0) StartCoroutine(SpawnHearts(spawnPoint, forwardDir, hearts));
		}
		
		private IEnumerator SpawnHearts(Vector3 spawnPoint, Vector3 forwardDir, int pickupTotal)
		{
			float timeBetweenEachPickup = 0.165f;
			float angleBetweenPickups = 30f;
			int pickupCurrent = 0;
			
			while (pickupCurrent < pickupTotal)
			{
				// Centres the fan on forwardDir. With 2 hearts the offsets are 0 - 30 + 15 = -15
				// and 30 - 30 + 15 = +15 degrees; with 1 heart the offset is 0.
				float angleOffset = pickupCurrent * angleBetweenPickups - pickupTotal * angleBetweenPickups * 0.5f + angleBetweenPickups * 0.5f;
				// Rotates the forward direction about world up by that offset.
				Vector3 pickupFacingDir = Quaternion.AngleAxis( angleOffset, Vector3.up) * forwardDir;
                
				SpawnPickup("Heart", spawnPoint, pickupFacingDir);
				
				pickupCurrent++;
				// A 0.165 s gap staggers the hearts so they don't leave at the same moment.
				yield return new WaitForSeconds(timeBetweenEachPickup);
			}
		}
		
		private void SpawnPickup(string pickupName, Vector3 spawnPoint, Vector3 moveDir)
		{
			string prefabName = Evvoto.Framework.Path.ForPickupPrefab(pickupName);

			GameObject pickupGo = GameObjectsFactory.InstantiatePrefab(prefabName, null);
			BFDebug.AssertNotNull(pickupGo, null);

			Pickup pickup = pickupGo.GetComponent<Pickup>();
			BFDebug.AssertNotNull(pickup, null);

			pickup.Run(spawnPoint, moveDir);
		}
	}
}
