/*
 * Base view for a purchasable item. UpdateWithItem stores the item and fills the cost, title, icon
 * and currency icon. BuyButtonTapped asks for confirmation in a popup before calling BuyItem.
 * Subclasses supply BuyItem and may override both public methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {

    /// <summary>
    /// Item with price view
    /// </summary>
    public class ItemWithPriceView : Evvoto.Framework.InjectedView
    {
		
		// -----------------
		// VARIABLES
		// -----------------
		
		#region UI components
        [SerializeField]
        protected Evvoto.Framework.BFLabel LabelCost;
        [SerializeField]
        protected Evvoto.Framework.BFLabel LabelTitle;
        [SerializeField]
        protected Evvoto.Framework.BFSprite Icon;
        [SerializeField]
        protected Evvoto.Framework.BFSprite CurrencyIcon;
        #endregion
		
		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		/// <value>The item.</value>
		protected Framework.Store.IItemWithPrice Item { set; get; }

		[Inject]
		public Framework.IMessagePopup MessagePopup { get; set; }

		// -----------------
		// UI METHODS
		// -----------------

		#region Item methods
        public virtual void UpdateWithItem(Evvoto.Framework.Store.IItemWithPrice item)
        {
            Framework.BFDebug.AssertNotNull(item);
            Framework.BFDebug.AssertNotNull(CurrencyIcon);
            Framework.BFDebug.AssertNotNull(LabelCost);
            Framework.BFDebug.AssertNotNull(LabelTitle);

            Item = item;
            LabelCost.Text = item.LocalizedPrice;
            LabelTitle.Text = item.LocalizedTitle;
            // With no icon name, the current sprite is left as it was.
            if (item.IconName != null)
            {
                Icon.ReloadWithName(item.IconName);
            }
			// Only the currency names "coins" and "catnip" map to a small currency icon, and any
			// other name hides the icon. The comparison is case-sensitive.
			string iconName = Item.CurrencyName.Equals("coins") ? "bk_icon_coins_xs" : Item.CurrencyName.Equals("catnip") ? "bk_icon_catnip_xs" : null;
			if (iconName != null) {
                CurrencyIcon.Visible = true;
                CurrencyIcon.ReloadWithName(iconName);
            } else {
                CurrencyIcon.Visible = false;
            }
        }

		/// <summary>
		/// Updates the icon with name.
		/// </summary>
        public void UpdateIconWithName(string iconName)
        {
            Icon.ReloadWithName(iconName);
        }

		/// <summary>
		/// Buys the item.
		/// </summary>
		protected virtual void BuyItem() {
			// The base version only raises a failed assertion; a subclass must override it for a
			// purchase to do anything.
			Evvoto.Framework.BFDebug.Assert (false, "implement in subclass");
		}

		/// <summary>
		/// Buy Button Tapped
		/// </summary>
		public virtual void BuyButtonTapped()
		{
			Evvoto.Framework.BFDebug.AssertNotNull(Item);

			// BuyItem runs only when the user confirms in the OK/Cancel popup.
			Action yesAction = () => { BuyItem(); };
			MessagePopup.OpenOkCancel("Do you want to purchase " + Item.LocalizedTitle, yesAction);
		}

		#endregion
    }
}
