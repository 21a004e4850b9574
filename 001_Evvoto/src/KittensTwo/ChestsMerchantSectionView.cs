/*
 * Fills the merchant's chest section. The subscription chest view gets the store product and its
 * owned, online or offline state, and three slot views get the bronze, silver and gold chests.
 */
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class ChestsMerchantSectionView : Evvoto.Framework.InjectedView
    {
		#region UI Elements
        [UnityEngine.SerializeField]
		private SubscriptionChestView SubscriptionChestView;
		[UnityEngine.SerializeField]
		private List<MerchantChestItemView> Chests;
		#endregion

        public void UpdateWithSubscription(Evvoto.Framework.Store.IStoreProduct p) {
            Evvoto.Framework.BFDebug.AssertNotNull(p);
            SubscriptionChestView.UpdateWithItem(p);
        }
        public void SubscriptionIsOwned() {
            SubscriptionChestView.SubscriptionIsOwned();
        }

		public void UpdateWithItems(List<IMerchantChest> chests)
		{
			Evvoto.Framework.BFDebug.AssertNotNull (chests);
			// Expects exactly three slot views and at least three chests. Each slot takes the
			// first chest of its tier that List.Find returns, so the slot order is bronze, silver,
			// gold.
			Evvoto.Framework.BFDebug.Assert (chests.Count >= 3);
			Evvoto.Framework.BFDebug.Assert (Chests.Count == 3);

			Chests [0].UpdateWithChest (chests.Find (c => c.IsBronze));
			Chests [1].UpdateWithChest (chests.Find (c => c.IsSilver));
			Chests [2].UpdateWithChest (chests.Find (c => c.IsGold));
		}

		public void SubscriptionIsOffline() {
            SubscriptionChestView.SubscriptionIsOffline();
        }
        public void SubscriptionIsOnline() {
            SubscriptionChestView.SubscriptionIsOnline();
        }
    }
}
