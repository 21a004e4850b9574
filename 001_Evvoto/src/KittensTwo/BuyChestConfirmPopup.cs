/*
 * Opens a merchant chest confirmation view, attaches the confirm callback and an optional cancel
 * callback, then fills the view with the chosen chest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
    public class BuyChestConfirmPopup : MessagePopup, IBuyChestConfirmPopup {

		public BuyChestConfirmPopup(IScreenViewFactory factory, IScreensNavigator navigator) : base(factory, navigator) { }

		public void OpenOkCancel (IMerchantChest item, Action ok, Action cancel = null)
		{
            var popup = Open<MerchantChestConfirmPopupView>();

            popup.OkAction = ok;
			// When the caller omits cancel, null is assigned here.
			popup.CancelAction = cancel;
			popup.UpdateWithItem (item);
		}
    }
}
