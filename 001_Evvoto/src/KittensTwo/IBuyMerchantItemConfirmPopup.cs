/*
 * Declares a popup confirming a merchant item purchase; here cancel is required, and the owned
 * quantity defaults to zero.
 */
using System;

namespace Evvoto.KittensTwo { 

    public interface IBuyMerchantItemConfirmPopup {
        void OpenOkCancel(IMerchantItem item, Action ok, Action cancel, uint ownedQtty = 0 );
    }
}
