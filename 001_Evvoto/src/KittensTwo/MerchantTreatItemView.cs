using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
    public class MerchantTreatItemView : ItemWithPriceView
    {
		// -----------------
		// VARIABLES
		// -----------------
		[SerializeField]
		private Evvoto.Framework.BFLabel OwnedLabel;
      
		[Inject]
		public MerchantSignals.BuyTreatButtonTapped BuySignal { get; set; }
		[Inject]
		public IMerchant Merchant { get; set; }
		private ITreatMerchantItem Treat { get { return (ITreatMerchantItem)Item; } }

		/// <summary>
		/// Dispatches straight away, skipping the base confirmation popup.
		/// </summary>
		public override void BuyButtonTapped()
		{
			BuySignal.Dispatch ((ITreatMerchantItem)Item);
		}

		public override void UpdateWithItem(Evvoto.Framework.Store.IItemWithPrice item) 
		{
			base.UpdateWithItem (item);
			// Unavailable treats show the owned label in place of the price.
			if (!Merchant.IsTreatAvailable (Treat)) {
				OwnedLabel.Visible = true;
				CurrencyIcon.Visible = false;
				LabelCost.Visible = false;

			} else {
				OwnedLabel.Visible = false;
				CurrencyIcon.Visible = true;
				LabelCost.Visible = true;
			}
		}
    }
}
