/*
 * Main merchant screen. Initialize fills the treat, gold and chest sections from the injected
 * merchant and marks the subscription as owned when one was bought. It then announces the opening
 * and starts a once-per-second restock countdown. The mediator switches between the online panel
 * with catnip bundles and the offline panel. The button handlers request a restock or a store
 * connection only after checking catnip or internet.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class MerchantView : ScreenView
    {
        [SerializeField]
        private TreatSectionView TreatsSection;
        [SerializeField]
        private GoldSectionView GoldSection;
        [SerializeField]
        private ChestsMerchantSectionView ChestsSection;
        [SerializeField]
        private CatnipSectionView CatnipSection;

        [SerializeField]
        private InjectedView StoreOnlinePanel;
        [SerializeField]
        private InjectedView StoreOfflinePanel;

        [SerializeField]
        private Evvoto.Framework.BFLabel TimeForNextStockLabel;
        [SerializeField]
        private ScrollRect ScrollView;

        [Inject]
        public INetwork Network { get; set; }
		[Inject]
		public MerchantSignals.ReStockMerchantButtonTapped RestockSignal { get; set; }
        [Inject]
        public MerchantSignals.NeedToConnectToStoreSignal ConnectSignal { get; set; }
        [Inject]
        public MerchantSignals.MerchantOpened MerchantOpenedSignal { get; set; }
        [Inject]
        public IMessagePopup MessagePopup { get; set; }
		[Inject]
		public IMerchant Merchant { get; set; }
        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public IBank Bank { get; set; }

		/// <summary>
		/// Refreshes the countdown and reschedules itself by name one second later, so it keeps
		/// running once started.
		/// </summary>
		private void UpdateStock() {
            Framework.BFDebug.AssertNotNull(TimeForNextStockLabel);
            Framework.BFDebug.AssertNotNull(Merchant);
			uint timeLeft = Merchant.SecondsUntilRestock;
			TimeForNextStockLabel.Text = Extensions.AppendFormatHHMMSS ("New Items in: ", timeLeft);
			Invoke ("UpdateStock", 1f);
		}

		public void Initialize()
		{
			Framework.BFDebug.AssertNotNull(TreatsSection);
			Framework.BFDebug.AssertNotNull(GoldSection);
			Framework.BFDebug.AssertNotNull(ChestsSection);

			// All three merchant lists are expected to be non-empty before the sections are
			// filled.
			Framework.BFDebug.Assert(Merchant.Treats.Count > 0);
            Framework.BFDebug.Assert(Merchant.GoldBundles.Count > 0);
            Framework.BFDebug.Assert(Merchant.Chests.Count > 0);

            TreatsSection.UpdateWithTreats(Merchant.Treats);
			GoldSection.UpdateWithGoldBundles(Merchant.GoldBundles);
			ChestsSection.UpdateWithItems(Merchant.Chests);

			// The subscription chest is marked owned only when a purchase exists; nothing here
			// resets that state otherwise.
			if (Merchant.PurchasedSubscriptionChest != null) {
				ChestsSection.SubscriptionIsOwned ();
			}
			  
			MerchantOpenedSignal.Dispatch(this);

			// Cancelling first keeps a single countdown loop. Without it, every call to
			// Initialize, such as on each merchant change, would add another one-second loop.
			CancelInvoke ("UpdateStock");
			Invoke ("UpdateStock", 1f);
		}

		public void ShowStoreOffline()
		{
			StoreOfflinePanel.Visible = true;
			StoreOnlinePanel.Visible = false;
			ChestsSection.SubscriptionIsOffline();
		}

		public void ShowStoreOnlineProducts(System.Collections.Generic.List<CatnipBundle> iaps, IStoreProduct subscription)
		{
			Framework.BFDebug.AssertNotNull(iaps);
			// Callers must supply a subscription product, as it is passed on to the chest section.
			Framework.BFDebug.AssertNotNull(subscription);

			StoreOnlinePanel.Visible = true;
			StoreOfflinePanel.Visible = false;
			CatnipSection.UpdateWithItems(iaps);
			ChestsSection.UpdateWithSubscription(subscription);
			ChestsSection.SubscriptionIsOnline();
		}

        public void ReStock() {
            // Dispatches the restock only when the bank holds at least the restock price in
            // catnip, and otherwise shows the not-enough-catnip message. Example: catnip 40 and
            // price 50 shows the message.
            if (Bank.Catnip >= Merchant.ReStockPrice) {
                RestockSignal.Dispatch();
            } else {
                MessagePopup.Open(Language.Get("Messages.NotEnoughCatnip"));
            }
        }

        public void ConnectToStore() {
            // Without internet only a message is shown, and no connect signal is sent.
            if (!Network.IsInternetAvailable) {
                MessagePopup.Open(Language.Get("Messages.NoInternet"));
            } else {
                ConnectSignal.Dispatch();
            }
        }

        /// <summary>
        /// Pins the scroll view at 0.8 of its vertical range and reschedules itself every 0.02
        /// seconds; no CancelInvoke in this class targets it.
        /// </summary>
        public void FreezeView()
        {
            ScrollView.verticalNormalizedPosition = 0.8f;
            Invoke("FreezeView", 0.02f);
        }

        /// <summary>
        /// Closes by popping the additive scene instead of using the base close.
        /// </summary>
        public override void CloseScene()
        {
            ScenesNavigator.PopAdditiveScene();
        }
    }
}
