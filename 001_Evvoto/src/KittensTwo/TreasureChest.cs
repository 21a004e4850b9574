using System.Collections;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A 3D treasure chest that opens when tapped, or by itself after a delay, then sparkles and
	/// glows and lets out its treasure. Subclasses give its textures and what happens once it is
	/// open (ChestOpened) and once it is done (ChestFinished).
	/// </summary>
	public abstract class TreasureChest : InjectedView
	{
		/// <summary>
		/// Started by name, so a tap that opens the chest first can stop the pending open.
		/// </summary>
		protected const string ROUTINE_OPEN_DELAY = "OpenDelayRoutine";

		private const float OPENING_TIME = 0.5f;
		private const float FINISH_DELAY = 2f;

		[SerializeField] protected ParticleSystem SparkleFX;
		[SerializeField] protected ParticleSystem GlowFX;

		protected bool CanBeOpened { get; set; }
		public bool IsOpen { get; private set; }
		public bool IsOpening { get; private set; }

		private float OpenDelay { get; set; }
		private Texture[] Textures { get; set; }
		private Renderer Renderer { get; set; }

		/// <summary>
		/// Textures are closed, opening and open, in that order.
		/// </summary>
		protected void Initiate(ISoundPlayer soundPlayer)
		{
			SoundPlayer = soundPlayer;
			Renderer = gameObject.GetComponentInChildren<Renderer>();
			Textures = GetTextures();
			SetTexture(0);
			SparkleFX.Stop();
			GlowFX.Stop();
		}

		protected Texture GetChestTexture(string textureStr)
		{
			return Resources.Load(Path.ForTreasureChestTexture(textureStr), typeof(Texture)) as Texture;
		}

		protected virtual Texture[] GetTextures()
		{
			return new Texture[0];
		}

		public void Tapped()
		{
			OpenChest(0);
		}

		public void OpenChest(float delay)
		{
			OpenChest(delay, false);
		}

		/// <summary>
		/// A forced open does not wait for the chest to become openable.
		/// </summary>
		public void OpenChest(float delay, bool force)
		{
			if (IsOpen || IsOpening || !(CanBeOpened || force))
			{
				return;
			}
			OpenDelay = delay;
			StopCoroutine(ROUTINE_OPEN_DELAY);
			StartCoroutine(ROUTINE_OPEN_DELAY);
		}

		private IEnumerator OpenDelayRoutine()
		{
			yield return new WaitForSeconds(OpenDelay);
			if (!IsOpen && !IsOpening)
			{
				StartCoroutine(OpenRoutine());
			}
		}

		private IEnumerator OpenRoutine()
		{
			IsOpening = true;
			SetTexture(1);
			SoundPlayer.PlaySound(SoundIdentifier.TREASURE_ITEM);

			yield return new WaitForSeconds(OPENING_TIME);

			SetTexture(2);
			SparkleFX.Play();
			GlowFX.Play();
			IsOpening = false;
			IsOpen = true;
			ChestOpened();
		}

		/// <summary>
		/// By default lets out any further treasure and finishes after a delay.
		/// </summary>
		protected virtual void ChestOpened()
		{
			ReleaseMoreTreasure();
			StartCoroutine(ChestFinishDelay());
		}

		/// <summary>
		/// A plain chest holds nothing beyond what its subclass spawns.
		/// </summary>
		protected virtual void ReleaseMoreTreasure()
		{
		}

		protected virtual void ChestFinished()
		{
		}

		protected IEnumerator ChestFinishDelay()
		{
			yield return new WaitForSeconds(FINISH_DELAY);
			ChestFinished();
		}

		/// <summary>
		/// Throws a loot pickup showing the icon out of the chest, towards facingDir.
		/// </summary>
		protected void SpawnPickup(string iconName, Vector3 spawnPoint, Vector3 facingDir)
		{
			GameObject pickupGO = GameObjectsFactory.InstantiatePrefab(Path.ForPickupPrefab(Constants.Prefabs.Pickups.ChestLoot), null);
			pickupGO.GetComponent<ChestLootPickup>().Run(spawnPoint, facingDir, iconName);
		}

		private void SetTexture(int index)
		{
			if (Renderer != null && index < Textures.Length)
			{
				Renderer.material.mainTexture = Textures[index];
			}
		}
	}
}
