// Stand-in for Unity IAP's entry point and store (UnityEngine.Purchasing.UnityPurchasing): there is no app
// store here and none is rebuilt. Initialize reports each product that the ConfigurationBuilder was given
// as available (its id as title, no price). Every purchase ends as NOT paid: IStoreListener.OnPurchaseFailed.
// For tests only: UnityPurchasing.PayNextPurchase(productId) makes the next purchase of that product id go
// through as paid: the product gets a receipt and the listener's ProcessPurchase is called. (The game's
// receipt check, CrossPlatformValidator, still refuses that receipt.)
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static readonly HashSet<string> paidNext = new HashSet<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener);
            foreach (ProductDefinition definition in builder.Definitions)
            {
                store.products.Add(new Product(definition));
            }
            if (store.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(store, store);
        }

        // For tests only (see the top of this file).
        public static void PayNextPurchase(string productId)
        {
            paidNext.Add(productId);
        }

        private class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;
            internal readonly ProductCollection products = new ProductCollection();

            internal StandInStore(IStoreListener listener)
            {
                this.listener = listener;
            }

            ProductCollection IStoreController.products
            {
                get { return products; }
            }

            public void InitiatePurchase(string productId, string payload)
            {
                Product product = products.WithID(productId);
                if (product == null || !paidNext.Remove(productId))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.receipt = MiniJSON.Json.Serialize(new Dictionary<string, object>
                {
                    { "Store", "GooglePlay" },
                    { "TransactionID", Guid.NewGuid().ToString() },
                    { "productId", productId },
                    { "developerPayload", payload },
                });
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public void ConfirmPendingPurchase(Product product)
            {
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            // Nothing was ever paid, so a restore finishes with nothing to restore.
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(true);
            }

            // No purchase is ever deferred.
            public void RegisterPurchaseDeferredListener(Action<Product> callback)
            {
            }
        }
    }
}
