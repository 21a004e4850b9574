/*
 * Confirmation popup for a gold bundle: it shows the bundle's localized title as the popup title
 * and its localized price in the cost label.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{ 
	public class BuyGoldBundleConfirmPopupView : MessagePopupView {
		[SerializeField] private BFLabel CostLabel;

		public void UpdateWithItem(IGoldBundle item) {
			BFDebug.AssertNotNull(item);
			BFDebug.AssertNotNull(CostLabel);

			Title = item.LocalizedTitle;
			CostLabel.Text = "" + item.LocalizedPrice;
		}
	}
}
