/*
 * Confirmation popup for a subscription chest: it lists the monthly price and how many treats,
 * items and catnip the chest gives daily.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class BuySubscriptionChestConfirmPopupView : MessagePopupView {
		[SerializeField] private BFLabel CostLabel;
		[SerializeField] private BFLabel TreatsCount;
		[SerializeField] private BFLabel ItemsCount;
		[SerializeField] private BFLabel CatnipCount;

		public void UpdateWithSubscriptionChest(ISubscriptionChest item) {
			BFDebug.AssertNotNull(item);
			BFDebug.AssertNotNull (CostLabel);

			// Example: a localized price of 4.99 shows as "4.99/mo".
			CostLabel.Text = "" + item.LocalizedPrice + "/mo";
			TreatsCount.Text = "" + item.NumberOfTreats;
			CatnipCount.Text = "" + item.Catnip;
			ItemsCount.Text = "" + item.NumberOfItems;
			Message = "Subscribe to collect DAILY:";
		}

		/// <summary>
		/// OK runs OkAction and then always closes the popup.
		/// </summary>
		public override void Ok () {
			this.Execute (OkAction);
			Close ();
		}
	}
}
