/*
 * A pickup whose texture comes from a sprite loaded by name from an asset bundle on disk; it runs
 * the base motion but can't be collected.
 */
namespace Evvoto.KittensTwo
{
	using System;
	using UnityEngine;
	using Evvoto.Framework;

	public class ChestLootPickup : Pickup
	{
		protected override float BaseScale
		{
			get { return 5.5f; }
		}

		public void Run(Vector3 spawnPoint, Vector3 dir, string textName)
		{
			BFAssetBundleLoader bundleLoader = new BFAssetBundleLoader();
			bundleLoader.LoadBundleFromDisk<Sprite>(textName);

			Sprite sprite = (Sprite) UnityEngine.Object.Instantiate(bundleLoader.Obj);
			BFDebug.AssertNotNull(sprite, null);

			DefaultTexture = sprite.texture;

			base.Run(spawnPoint, dir);

			// Cleared after base.Run, which sets it to true, so neither a tap nor the timer
			// collects this item.
			CanBeCollected = false;
		}
	}
}
