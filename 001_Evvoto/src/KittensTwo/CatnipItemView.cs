/*
 * One catnip bundle tile: UpdateWithItem stores the bundle and fills the labels. Tapping buy opens
 * a confirmation popup, and its OK dispatches the buy signal with that bundle.
 */
using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class CatnipItemView : InjectedView {
		[SerializeField] private BFLabel CatnipAmountLabel;
		[SerializeField] private BFLabel CostLabel;
		[SerializeField] private BFLabel TitleLabel;

		[Inject] public MerchantSignals.BuyStoreProductButtonTapped BuySignal { get; set; }

		private CatnipBundle CatnipBundle { get; set; }

		/// <summary>
		/// Button click callback
		/// </summary>
		public void BuyButtonTapped() {
			// UpdateWithItem must have run first, or CatnipBundle is still null here.
			var popup = ScreenFactory.GetScreen().Open<BuyCatnipBundleConfirmPopupView> ();
			popup.UpdateWithItem(CatnipBundle);
			popup.OkAction = () => {
				BuySignal.Dispatch(CatnipBundle);
			};
		}

		public void UpdateWithItem(CatnipBundle item) {
			BFDebug.AssertNotNull(CatnipAmountLabel);
			CatnipBundle = item;
			CostLabel.Text = item.LocalizedPrice;
			TitleLabel.Text = item.LocalizedTitle;
			CatnipAmountLabel.Text = "" + CatnipBundle.Catnip;
		}
	}
}
