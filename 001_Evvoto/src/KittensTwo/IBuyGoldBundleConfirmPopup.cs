/*
 * Declares a popup confirming a gold bundle purchase through an ok callback and an optional cancel
 * callback.
 */
using System;

namespace Evvoto.KittensTwo {

    public interface IBuyGoldBundleConfirmPopup {
        void OpenOkCancel(IGoldBundle item, Action ok, Action cancel = null);
    }

}
