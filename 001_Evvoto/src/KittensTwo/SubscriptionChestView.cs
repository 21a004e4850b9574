/*
 * A store entry for a subscription chest. UpdateWithItem shows the localized title and the price
 * with a "/mo" suffix. A buy tap is refused with a message if the merchant already owns the
 * subscription or the store was reported offline. Otherwise it dispatches the buy signal with the
 * item.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class SubscriptionChestView : ItemWithPriceView
    {
        [Inject]
        public MerchantSignals.SubscriptionChestBuyTapped BuySignal { get; set; }
        [Inject]
        public Evvoto.Framework.Store.IStore Store { get; set; }
        [Inject]
        public IMerchant Merchant { get; set; }

        private bool IsSubscriptionOwned
        {
            get
            {
                return Merchant.HasPurchasedSubscriptionChest;
            }
        }

        /// <summary>
        /// Changed only through SubscriptionIsOnline and SubscriptionIsOffline; it is false until
        /// one is called, so the store counts as online by default.
        /// </summary>
        private bool IsSubscriptionOffline
        {
            get;
            set;
        }

        protected override void BuyItem()
        {
                // Item must implement ISubscriptionChest, or the cast throws.
                BuySignal.Dispatch((ISubscriptionChest)Item);
        }

        public override void UpdateWithItem(Evvoto.Framework.Store.IItemWithPrice item)
        {
            BFDebug.AssertNotNull(item);
            Item = item;

            LabelCost.Text = string.Empty + item.LocalizedPrice + "/mo";
			LabelTitle.Text = item.LocalizedTitle;
        }

		public override void BuyButtonTapped()
        {
            // Ownership is checked before connectivity, so an owned subscription reports ownership
            // even while offline.
            if(IsSubscriptionOwned)
            {
                MessagePopup.Open("You already have this!");
            }
            else if(IsSubscriptionOffline)
            {
                MessagePopup.Open("Connect to the store first!");
            }
            else
            {
                BuyItem();
            }
        }

        public void SubscriptionIsOnline()
        {
            IsSubscriptionOffline = false;
        }

        public void SubscriptionIsOffline()
        {
            IsSubscriptionOffline = true;
        }

        /// <summary>
        /// Only relabels the price; the buy check still reads ownership from the merchant.
        /// </summary>
        public void SubscriptionIsOwned()
        {
            LabelCost.Text = Language.Get("OutOfStock");
        }
    }
}
