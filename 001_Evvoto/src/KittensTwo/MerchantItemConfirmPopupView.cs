/*
 * Confirmation popup for a merchant item that shows its title, price and icon, plus an
 * owned-quantity label when asked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
    public class MerchantItemConfirmPopupView : Evvoto.Framework.MessagePopupView
    {
        #region UI components
        [SerializeField]
        private Evvoto.Framework.BFLabel OwnedQuantity;
        [SerializeField]
        private Evvoto.Framework.BFLabel CostLabel;
        [SerializeField]
        private Evvoto.Framework.BFSprite Icon;
        #endregion

        /// <summary>
        /// The owned quantity is shown only when showQtty is true. Otherwise the label is hidden
        /// and ownedQtty is ignored, so a caller that wants 0 displayed must pass showQtty true.
        /// </summary>
        public void UpdateWithItem(IMerchantItem item, bool showQtty = false, uint ownedQtty = 0)
        {
            Framework.BFDebug.AssertNotNull(item);
            Framework.BFDebug.AssertNotNull(CostLabel);
            Title = item.LocalizedTitle;
            CostLabel.Text = "" + item.LocalizedPrice;
            Icon.ReloadWithName(item.IconName);
            if(!showQtty) {
                OwnedQuantity.Visible = false;
            } else {
                OwnedQuantity.Visible = true;
                OwnedQuantity.Text = "" + ownedQtty;
            }
        }
    }
}
