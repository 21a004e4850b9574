/*
 * Wraps a receipt returned by Unity IAP's validator. It exposes the receipt's product id, purchase
 * date and transaction id under IBillerPurchaseReceipt, reading each from the wrapped receipt on
 * access.
 */
using System;

using UnityEngine.Purchasing.Security;

namespace Evvoto.Framework.Store {
    public class UnityIAPPurchaseReceipt : IBillerPurchaseReceipt {


        /// <summary>
        /// The wrapped receipt is asserted to be non-null.
        /// </summary>
        public UnityIAPPurchaseReceipt(IPurchaseReceipt actual) {
            BFDebug.AssertNotNull(actual);
            _ActualReceipt = actual;
        }

        #region IPurchaseReceipt implementation
        public string ProductID { get { return _ActualReceipt.productID; }  }

        public DateTime PurchaseDate { get { return _ActualReceipt.purchaseDate; }  }

        public string TransactionID { get { return _ActualReceipt.transactionID; }  }

        #endregion

        #region Private members
            private IPurchaseReceipt _ActualReceipt;

        #endregion


    }
}
