using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A small loot icon with an optional quantity, as shown in a location's possible loot and in
	/// a battle's spoils. Coins and catnip show their own icons.
	/// </summary>
	public class SmallLootPortraitView : InjectedView
	{
		[SerializeField]
		private BFSprite LootSprite;

		[SerializeField]
		private BFLabel QttyLabel;

		public void UpdateWithLoot(ILoot loot)
		{
			UpdateWith(loot.IconName, 1);
		}

		public void UpdateWithLoot(ILoot loot, uint qtty)
		{
			UpdateWith(loot.IconName, qtty);
		}

		public void UpdateWithCoins(uint qtty)
		{
			UpdateWith("bk_icon_coins_sm", qtty);
		}

		public void UpdateWithCatnip(uint qtty)
		{
			UpdateWith("bk_icon_catnip_sm", qtty);
		}

		/// <summary>
		/// As in InventoryLootPortraitView, the quantity is shown only above one.
		/// </summary>
		private void UpdateWith(string iconName, uint qtty)
		{
			BFDebug.AssertNotNull(this.LootSprite);
			BFDebug.AssertNotNull(this.QttyLabel);

			LootSprite.ReloadWithName(iconName);
			this.QttyLabel.Text = qtty.ToString();
			this.QttyLabel.Visible = qtty > 1;
		}
	}
}
