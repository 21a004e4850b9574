/*
 * Declares a popup confirming a chest purchase through an ok callback and an optional cancel
 * callback.
 */
using System;

namespace Evvoto.KittensTwo {

    public interface IBuyChestConfirmPopup {
        void OpenOkCancel(IMerchantChest item, Action ok, Action cancel = null);
    }
}
