/*
 * Signals for the merchant screen: its opening, the energy-needed prompt, and taps on daily
 * reward, restock and purchase buttons, each carrying the item the player chose where there is
 * one.
 */
using Evvoto.Framework;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
    public static class MerchantSignals
    {
        public class EnergyNeeded : Signal {}
        public class MerchantOpened : Signal<MerchantView> {}

        public class ClaimDailyRewardButtonTapped : Signal {}
        public class ReStockMerchantButtonTapped : Signal {}
        public class BuyGoldButtonTapped : Signal<IGoldBundle> {}
        public class BuyTreatButtonTapped : Signal<ITreatMerchantItem> {}
        public class BuyChestButtonTapped : Signal<IMerchantChest> {}

        /// <summary>
        /// Carries a generic store product rather than a merchant item type.
        /// </summary>
        public class BuyStoreProductButtonTapped : Signal<Framework.Store.IStoreProduct> {}
        public class SubscriptionChestBuyTapped : Signal<ISubscriptionChest> {}

        public class NeedToConnectToStoreSignal : Signal {}
	}
}
