/*
 * A billing service that is initialized with the store products and then starts, confirms and
 * restores purchases. It looks products up by id and reports outcomes to its IBillerDelegate.
 */
using System.Collections.Generic;

namespace Evvoto.Framework.Store
{
    public interface IBiller
    {
        bool IsInitialized { get; }
        IBillerDelegate Delegate { get; set; }
        void InitializeWithProducts(List<IStoreProduct> storeProducts);
        void InitiatePurchase(string productId, string developerPayload = null);
        void ConfirmPendingPurchase(string productId);
        void RestorePurchases();
        IBillerProduct ProductWithId(string productId);
    }
}
