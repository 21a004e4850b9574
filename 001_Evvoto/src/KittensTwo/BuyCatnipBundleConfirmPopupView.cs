/*
 * Confirmation popup for a catnip bundle: it shows the bundle's localized title as the popup title
 * and its localized price in the cost label.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class BuyCatnipBundleConfirmPopupView : MessagePopupView {
		[SerializeField] private BFLabel CostLabel;

		public void UpdateWithItem(ICatnipBundle item) {
			BFDebug.AssertNotNull(item);
			BFDebug.AssertNotNull(CostLabel);

			Title = item.LocalizedTitle;
			CostLabel.Text = "" + item.LocalizedPrice;
		}
	}
}
