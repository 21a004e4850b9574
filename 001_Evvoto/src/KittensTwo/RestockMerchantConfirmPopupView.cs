/*
 * A confirmation popup for restocking; assigning Cost writes the value's plain text into the cost
 * label.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class RestockMerchantConfirmPopupView : MessagePopupView
    {
        [SerializeField] private BFLabel CostLabel;

        public decimal Cost
        {
            set
            {
                CostLabel.Text = "" + value;
            }
        }
    }
}
