/*
 * Implements IBiller on Unity IAP: it builds the purchasing configuration from the store products,
 * starts Unity purchasing, and relays the IStoreListener callbacks to its IBillerDelegate.
 * Initialization is asynchronous. OnInitialized stores the controller and extension provider that
 * every later call uses, and most methods throw StoreException before that. Each reported purchase
 * is checked against its receipt where receipts are validated, then handed to the delegate. The
 * delegate's answer decides whether Unity IAP treats the transaction as complete or keeps it
 * pending until ConfirmPendingPurchase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine.Purchasing;

using UnityEngine.Purchasing.Security;

namespace Evvoto.Framework.Store {

    public class UnityIAPBiller : IStoreListener, IBiller {
        public UnityIAPBiller() { }


        #region IBiller implementation

        public bool IsInitialized { get; private set; }

        public IBillerDelegate Delegate { get; set; }

        /// <summary>
        /// Delegate must already be set, because the later callbacks call it without checks.
        /// </summary>
        public void InitializeWithProducts(List<IStoreProduct> storeProducts) {
            BFDebug.AssertNotNull(storeProducts);
            BFDebug.AssertNotNull(Delegate);
            var builder =
                ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


            // For Google Play's Android implementation, you can optionally populate the Google public key via the 
            // following call.  This step isn't required for initialization to succeed, but if the Google public key 
            // is omitted, then any call to ProcessPurchase will result in a response of PurchaseProcessingResult.Pending.  
            // The Google public key is found in the Google Play Developer Console, and it's also printed in the 
            // logcat's output when the store initialization fails as a BillingResponseCode.INVALID_PUBLIC_KEY.
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(
"YOUR_GOOGLE_PLAY_PUBLIC_KEY" );

            // Maps each product's type to Unity IAP's: consumable and subscription map directly,
            // and anything else is registered as non-consumable.
            foreach(IStoreProduct storeProduct in storeProducts) {
                var productType =
                    storeProduct.IsConsumable ?
                    ProductType.Consumable :
                    ( storeProduct.IsSubscription ?
                        ProductType.Subscription :
                        ProductType.NonConsumable);
                builder.AddProduct(storeProduct.Id, productType);
            }

            // Cross Platform Validator object - for receipt validation
            CrossPlatformValidator =
                new CrossPlatformValidator(
                    GooglePlayTangle.Data(),
                    AppleTangle.Data(),
                    UnityEngine.Application.bundleIdentifier);

            // Starts asynchronous initialization; the result arrives in OnInitialized or
            // OnInitializeFailed, not on return. The validator above is built first so
            // ProcessPurchase can use it.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Fails when the product is unknown to the controller or not purchasable. The developer
        /// payload travels with the purchase; UnityIAPBillerProduct.Payload looks for it under the
        /// developerPayload key of the receipt.
        /// </summary>
        public void InitiatePurchase(string productId, string developerPayload = null) {
            BFDebug.AssertNotNull(Delegate);
            var product = ProductWithId(productId);
            FailIfNotInitializedOr((product == null || !product.IsAvailableToPurchase),
            "Product is null or is not available for purchase: " + productId);
            StoreController.InitiatePurchase(productId, developerPayload);
        }

        /// <summary>
        /// Closes a transaction that ProcessPurchase left pending.
        /// </summary>
        public void ConfirmPendingPurchase(string productId) {
            BFDebug.AssertNotNull(Delegate);
            FailIfNotInitializedOr(
                string.IsNullOrEmpty(productId),
            "productId is not valid");
            var product = StoreController.products.WithID(productId);
            StoreController.ConfirmPendingPurchase(product);
        }

        public void RestorePurchases() {
            BFDebug.AssertNotNull(Delegate);
            FailIfNotInitializedOr();
            // Restoring runs only on iOS and macOS players; on other platforms nothing happens and
            // no restore callback reaches the delegate.
            if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ||
               UnityEngine.Application.platform == RuntimePlatform.OSXPlayer) {
                Action<bool> result =
                    (result_) => {
                        if(result_) {
                            Delegate.OnBillerDidRestoreTransactions();
                        } else {
                            Delegate.OnBillerDidFailToRestoreTransactions();
                        }
                    };

                AppleExtensions.RestoreTransactions(result);
            }
        }


        /// <summary>
        /// Builds a new wrapper on every call, or returns null when the controller has no product
        /// with that id.
        /// </summary>
        public IBillerProduct ProductWithId(string productId) {
            BFDebug.AssertNotNull(Delegate);
            FailIfNotInitializedOr(productId == null, "productId is null");
            var theProduct = StoreController.products.WithID(productId);
            if(theProduct != null) {
                return new UnityIAPBillerProduct(theProduct);
            } else {
                return null;
            }
        }

        #endregion


        #region IStoreListener implementation

        /// <summary>
        /// IsInitialized and StoreController must be set before the delegate is called. The
        /// delegate's handler calls ProductWithId and RestorePurchases, which throw otherwise.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            // Overall Purchasing system, configured with products for this application.
            IsInitialized = true;
            StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            ExtensionProvider = extensions;
            // Registers OnDeferred so that deferred purchases on Apple stores reach the delegate.
            AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
            Delegate.OnBillerDidInitialize();
        }


        /// <summary>
        /// Only three reasons get a specific log line, but every failure reaches the delegate.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error) {
            IsInitialized = false;
            Debug.LogError("***Store Biller*** Billing failed to initialize!");
            switch(error) {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("***Store Biller*** AppNotKnown. Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.LogError("***Store Biller*** PurchasingUnavailable. Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.LogError("***Store Biller*** NoProductsAvailable. No products available for purchase!");
                    break;
            }
            Delegate.OnBillerDidFailToInitialize();
        }


        /// <summary>
        /// A receipt that fails validation is reported as failed and still returned as Complete, so
        /// Unity IAP closes it. A valid one stays Pending unless the delegate answers Finished.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);
            var product = new UnityIAPBillerProduct(e.purchasedProduct);
            bool validPurchase = ValidatePurchase(product);
            if(!validPurchase) {
                Delegate.OnBillerPurchaseFailed(product);
                return PurchaseProcessingResult.Complete;
            }
            var finishedBuying = Delegate.OnBillerPurchaseComplete(product);
            if(finishedBuying == StorePurchaseHandlingResult.Finished) {
                return PurchaseProcessingResult.Complete;
            } else {
                return PurchaseProcessingResult.Pending;
            }
        }


        /// <summary>
        /// Wraps the failed product and forwards it to the delegate.
        /// </summary>
        public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
            Debug.LogError("***Store Biller*** Purchase failed: " + item.definition.id + ". Reason: " + r);
            var product = new UnityIAPBillerProduct(item);
            Delegate.OnBillerPurchaseFailed(product);
        }


        private void OnDeferred(Product item) {
            Debug.Log("Purchase deferred: " + item.definition.id);
            var product = new UnityIAPBillerProduct(item);
            Delegate.OnBillerPurchaseDeferred(product);
        }


        #endregion


        #region Private methods

        /// <summary>
        /// Initialization is checked first, so an uninitialized biller always reports that message
        /// whatever the other reason is.
        /// </summary>
        private void FailIfNotInitializedOr(bool anotherReason = false, string reason = null) {
            if(!IsInitialized) {
                throw new StoreException("Store is not initialized");
            }
            if(anotherReason) {
                throw new StoreException(reason);
            }
        }

        #endregion


        #region Private Members

        /// <summary>
        /// Set in OnInitialized and null before, so every method using it first goes through
        /// FailIfNotInitializedOr.
        /// </summary>
        private IStoreController StoreController { get; set; }
        private IExtensionProvider ExtensionProvider { get; set; }
        private CrossPlatformValidator CrossPlatformValidator { get; set; }

        /// <summary>
        /// Looked up from the extension provider on each access; before OnInitialized the provider
        /// is null.
        /// </summary>
        private IAppleExtensions AppleExtensions {
            get {
                return ExtensionProvider.GetExtension<IAppleExtensions>();
            }
        }

        /// <summary>
        /// Picks the Google Play receipt on Android and the Apple in-app receipt on iPhone. Other
        /// platforms, or no match, leave theReceipt null before it is wrapped.
        /// </summary>
        private IBillerPurchaseReceipt ReceiptForCurrentPlatform(List<IPurchaseReceipt> result) {
            IPurchaseReceipt theReceipt = null;
            if(UnityEngine.Application.platform == RuntimePlatform.Android) {
                theReceipt = result.Find(p => p.GetType() == typeof(GooglePlayReceipt));
            } else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
                theReceipt = result.Find(p => p.GetType() == typeof(AppleInAppPurchaseReceipt));
            }
            
            return new UnityIAPPurchaseReceipt(theReceipt);
        }


        /// <summary>
        /// Receipts are validated only on Android, iPhone and macOS players, or for the four
        /// Android test ids. Elsewhere, such as in the editor, every purchase passes, and a
        /// security exception from Validate rejects the purchase.
        /// </summary>
        private bool ValidatePurchase(IBillerProduct theProduct) {
            var theReceipt = default(IBillerPurchaseReceipt);
            if(UnityEngine.Application.platform == RuntimePlatform.Android ||
                UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ||
                UnityEngine.Application.platform == RuntimePlatform.OSXPlayer ||
                theProduct.Id.Equals("android.test.purchased")
                || theProduct.Id.Equals("android.test.refunded")
                || theProduct.Id.Equals("android.test.canceled")
                || theProduct.Id.Equals("android.test.item_unavailable")) {
                try {
                    // Validate checks the raw receipt string and returns the receipts it contains;
                    // the one for the current platform is then picked out.
                    var result = CrossPlatformValidator.Validate(theProduct.Receipt);

                    //Check the type of receipt for the platform we're in and keep track of it.
                    theReceipt = ReceiptForCurrentPlatform(result.ToList());
                    if(theReceipt == null)
                        return false;
                } catch(IAPSecurityException) {
                    Debug.LogError("***Store Biller*** Invalid receipt, not unlocking content");
                    return false;
                }
            }
            return true;
        }
        #endregion

    }
}
