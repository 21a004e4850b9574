using System;
using System.Collections.Generic;

namespace Evvoto.Framework.Store
{
    public interface IStoreHistory
    {
        List<string> UnfinishedPurchases { get; }
        void StoreStartedPurchase(string productId, string developerPayload, DateTime date);
        void StoreCompletedPurchase(string productId, string developerPayload);
        void StoreFinishedPurchase(string productId);
        void StoreDeferredPurchase(string productId);
        void StoreFailedToValidatePurchase(string productId, string payload);
        DateTime StartDateTimeForPurchase(string productId, string developerPayload);
        uint PurchaseCountForProduct(string productId);
    }
}
