/*
 * Confirmation popup that shows a store product's localized price and, on Ok, dispatches that
 * product through the buy signal.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class EnergyConfirmPopupView : ScreenView
    {
        [SerializeField]
        private Evvoto.Framework.BFLabel PriceLabel;

        [Inject]
        public MerchantSignals.BuyStoreProductButtonTapped OkTapped { get; set; }

        private Framework.Store.IStoreProduct Product { get; set; }

        public void UpdateWithStoreProduct(Framework.Store.IStoreProduct p)
        {
            BFDebug.AssertNotNull(p);

            Product = p;
            PriceLabel.Text = p.LocalizedPrice;
        }

        /// <summary>
        /// Dispatches whatever UpdateWithStoreProduct stored last, so that call must come first.
        /// </summary>
        public void Ok() {
            OkTapped.Dispatch(Product);
        }
    }
}
