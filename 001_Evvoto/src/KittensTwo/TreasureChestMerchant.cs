/*
 * Treasure chest used in the merchant open view. InitiateMerchant keeps the texture name and view,
 * runs the shared setup, moves the sparkle and glow effects onto the chest layer, and allows
 * tapping after 0.2 s. Opening runs the base behaviour and then tells the view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class TreasureChestMerchant : TreasureChest
	{
		private int ItemCurrent { get; set; }
		private int ItemTotal { get; set; }
		private string ChestTextureStr { get; set; }

		private ChestOpenView OpenView { get; set; }

		public void InitiateMerchant(string chestTextureStr, ChestOpenView openView, ISoundPlayer soundPlayer)
		{
			ChestTextureStr = chestTextureStr;
			OpenView = openView;

			Initiate (soundPlayer);

			SetObjectToChestLayer (SparkleFX.gameObject);
			SetObjectToChestLayer (GlowFX.gameObject);

			StartCoroutine (RoutineCanTapDelay ());
		}

		protected override Texture[] GetTextures()
		{
			Texture[] chestTextures = new Texture[3]{GetChestTexture(ChestTextureStr), GetChestTexture(ChestTextureStr), GetChestTexture("Gold")};
			return chestTextures;
		}

		protected override void ChestOpened ()
		{
			base.ChestOpened ();

			OpenView.ChestHasOpened ();
		}

		/// <summary>
		/// Left with an empty body, so any call to this on a merchant chest does nothing.
		/// </summary>
		protected override void ReleaseMoreTreasure ()
		{
		}

		IEnumerator RoutineCanTapDelay()
		{
			yield return new WaitForSeconds (0.2f);

			CanBeOpened = true;
		}

		void SetObjectToChestLayer(GameObject obj)
		{
			// Only direct children are moved; the object itself and deeper descendants keep their
			// layers.
			int layerNo = 11;
			foreach (Transform child in obj.transform)
			{
				child.gameObject.layer = layerNo;
			}

		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();
		}
	}
}
