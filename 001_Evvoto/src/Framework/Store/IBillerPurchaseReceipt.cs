using System;

namespace Evvoto.Framework.Store
{
    public interface IBillerPurchaseReceipt
    {
        string ProductID { get; }
        DateTime PurchaseDate { get; }
        string TransactionID { get; }
    }
}
