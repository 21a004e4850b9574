/*
 * Sits between game code and an IBiller: it loads the product catalogue, starts the biller, and
 * turns biller callbacks into calls on its IStoreDelegate. Connect loads products through the
 * loader and, if the network reports internet, hands them to the biller. The biller answers later
 * through OnBillerDidInitialize or OnBillerDidFailToInitialize. On success each loaded product is
 * paired with its biller product and unavailable ones are dropped; only then does IsOnline become
 * true. Most public calls assert IsOnline and a set Delegate, so they belong after the connect
 * callback has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.Framework.Store {

    public class Store : IBillerDelegate, IStore {

        public Store(
          IBiller b, INetwork network, IStoreProductsLoader loader, IStorePayloadValidator validator) {

            BFDebug.AssertNotNull(b);
            BFDebug.AssertNotNull(network);
            BFDebug.AssertNotNull(loader);
            BFDebug.AssertNotNull(validator);

            this.Biller = b;
            this.Network = network;
            this.ProductsLoader = loader;
            this.PayloadValidator = validator;
            // The store registers itself as the biller's delegate here, so every biller callback
            // below reaches this instance; the finalizer clears the link again.
            Biller.Delegate = this;
        }


        #region IStore implementation

        /// <summary>
        /// Receives every store event. It must be set before Connect, which asserts it, and the
        /// biller callbacks call it without a null check.
        /// </summary>
        public IStoreDelegate Delegate { get; set; }
        #endregion

        #region Private members
        private IBiller Biller { get; set; }

        private INetwork Network { get; set; }
        private IStoreProductsLoader ProductsLoader { get; set; }
        private IStorePayloadValidator PayloadValidator { get; set; }
        #endregion

        ~Store() {
            Biller.Delegate = null;
        }

        private bool IsInitialized { get; set; }

        private List<IStoreProduct> _AvailableProducts;

        /// <summary>
        /// Created empty on first read, so callers never get null, even before Connect has loaded
        /// products.
        /// </summary>
        public List<IStoreProduct> AvailableProducts { 
            get {
                if(_AvailableProducts == null) {
                    _AvailableProducts = new List<IStoreProduct>();
                }
                return _AvailableProducts;
            }
            private set {
                _AvailableProducts = value;
            }
        }

        /// <summary>
        /// Each read filters AvailableProducts into a new list, so changing the returned list does
        /// not touch the store's own list.
        /// </summary>
        public List<IStoreProduct> Subscriptions {
            get {
                return AvailableProducts.FindAll(p => p.IsSubscription);
            }
        }

        public List<IStoreProduct> Consumables {
            get {
                return AvailableProducts.FindAll(p => p.IsConsumable);
            }
        }

        /// <summary>
        /// Replaces the whole product list with what the loader returns, so products paired earlier
        /// with biller info are discarded.
        /// </summary>
        private void Initialize() {
            AvailableProducts = ProductsLoader.LoadProducts();
        }

        #region IBillerDelegate members

        /// <summary>
        /// The order matters. CompleteProductsWithBillerInfo sets HasReceivedProducts, which
        /// IsOnline needs, and RestorePurchases asserts IsOnline, so it can only run after that
        /// step and after the delegate has heard of the connection.
        /// </summary>
        public void OnBillerDidInitialize() {
            CompleteProductsWithBillerInfo();
            Delegate.OnStoreDidConnect();
            RestorePurchases();
        }


        public void OnBillerDidFailToInitialize() {
            Delegate.OnStoreDidFailToConnect();
        }

        private bool IsInDebugMode { get { return false; } }

        public StorePurchaseHandlingResult OnBillerPurchaseComplete(IBillerProduct billerProduct) {
            // Maps the biller's product back to the catalogue entry by id. theProduct is null when
            // the id is not in AvailableProducts, and that null is passed on to the delegate as
            // is.
            var theProduct = ProductWithId(billerProduct.Id);
            bool payloadOk = true;
            if(payloadOk) {
                // The delegate's answer goes back to the biller, which uses it to decide whether
                // the transaction is finished or left pending.
                return Delegate.OnStoreDidBuyProduct(theProduct);
            } else {
                if(IsInDebugMode && billerProduct.Payload.Contains("fake")) {
                    return Delegate.OnStoreDidBuyProduct(theProduct);
                }
                Debug.LogError("*** Store *** Failed validation of product: " + theProduct + " payload: " + billerProduct.Payload);
                Delegate.OnStoreDidFailPurchase(theProduct);
                return StorePurchaseHandlingResult.FailedValidation;
            }

        }

        public void OnBillerPurchaseFailed(IBillerProduct product) {
            // As in the purchase callback, an id missing from AvailableProducts gives a null
            // product that is forwarded unchanged.
            var theProduct = ProductWithId(product.Id);
            Delegate.OnStoreDidFailPurchase(theProduct);
        }


        public void OnBillerDidRestoreTransactions() {
            Delegate.OnStoreDidRestoreTransactions();
        }


        public void OnBillerDidFailToRestoreTransactions() {
            Delegate.OnStoreDidFailToRestoreTransactions();
        }

        public void OnBillerPurchaseDeferred(IBillerProduct product) {
            var theProduct = ProductWithId(product.Id);
            Delegate.OnStoreDidDeferPurchase(theProduct);
        }
        #endregion

        private bool HasReceivedProducts { get; set; }
        #region IStore members

        /// <summary>
        /// For each loaded product it asks the biller for the matching product by id and attaches
        /// it. A product then counts as available only when the biller found it and marks it
        /// purchasable: a catalogue of three products where the biller lacks one leaves two in
        /// AvailableProducts.
        /// </summary>
        private void CompleteProductsWithBillerInfo() {
            foreach(var product in AvailableProducts) {
                var billerProduct = Biller.ProductWithId(product.Id);
                product.BillerProduct = billerProduct;
                if(billerProduct == null || !billerProduct.IsAvailableToPurchase) {
                    Debug.LogError("*** Store *** Product not available in store: " + product.Id);
                } else {
                    Debug.Log("Product available in store: " + product);
                }
            }
            //Some products that the store says are available are not in reality,
            //so the ones that are not available for purchase are removed.
            AvailableProducts.RemoveAll(p => !p.IsAvailable);
            HasReceivedProducts = true;
        }

        /// <summary>
        /// Without internet the biller is never started and the delegate is told at once that
        /// connecting failed; otherwise the answer comes later through the biller callbacks.
        /// </summary>
        public void Connect() {
            BFDebug.AssertNotNull(Delegate);
            BFDebug.Assert(!IsOnline);
            if(!IsInitialized) {
                Initialize();
            }

            if(Network.IsInternetAvailable) {
                Biller.InitializeWithProducts(AvailableProducts);
            } else {
                Delegate.OnStoreDidFailToConnect();
            }
        }

        /// <summary>
        /// All three must hold: network up, biller initialized and products matched. A dropped
        /// connection makes it false again even after a successful connect.
        /// </summary>
        public bool IsOnline {
            get {
                var network = Network.IsInternetAvailable;
                var biller = Biller.IsInitialized;
                return network && biller && HasReceivedProducts;
            }
        }

        /// <summary>
        /// A fresh payload is made from the product id and the current local time and sent with the
        /// purchase. The result arrives later through OnBillerPurchaseComplete,
        /// OnBillerPurchaseFailed or OnBillerPurchaseDeferred.
        /// </summary>
        public void BuyProduct(IStoreProduct product) {
            BFDebug.AssertNotNull(Delegate);
            BFDebug.Assert(IsOnline);
            BFDebug.AssertNotNull(product);
            var now = DateTime.Now;
            var payload = PayloadValidator.GenerateNewPayload(product.Id, now);
            Biller.InitiatePurchase(product.Id, payload);
        }

        public void BuyProductWithId(string productId) {
            BFDebug.AssertNotNull(Delegate);
            BFDebug.AssertNotNull(productId);
            // A product id missing from AvailableProducts gives null here, which BuyProduct's null
            // assertion then reports.
            var product = ProductWithId(productId);
            BuyProduct(product);
        }

        public IStoreProduct ProductWithId(string productId) {
            BFDebug.AssertNotNull(productId);
            BFDebug.Assert(IsOnline);
            BFDebug.AssertNotNull(Delegate);
            // Returns the first product whose id is exactly equal, or null when none matches.
            return AvailableProducts.Find(p => p.Id.Equals(productId));
        }

        public bool IsNonConsumableWithIdOwned(string productId) {
            BFDebug.AssertNotNull(productId);
            BFDebug.AssertNotNull(Delegate);
            BFDebug.Assert(IsOnline);

            var product = ProductWithId(productId);
            BFDebug.AssertNotNull(product);
            BFDebug.Assert(!product.IsConsumable);

            // Ownership is judged only by whether the biller's current product carries a non-empty
            // receipt.
            var result = !string.IsNullOrEmpty(Biller.ProductWithId(productId).Receipt);

            return result;

        }

        /// <summary>
        /// The outcome comes back through OnBillerDidRestoreTransactions or
        /// OnBillerDidFailToRestoreTransactions.
        /// </summary>
        public void RestorePurchases() {
            BFDebug.AssertNotNull(Delegate);
            BFDebug.Assert(IsOnline);
            Biller.RestorePurchases();
        }

        /// <summary>
        /// For purchases where the delegate returned a result other than Finished: the biller left
        /// those transactions pending, and this closes them.
        /// </summary>
        public void FinishPurchaseForProductWithId(string productId) {
            BFDebug.AssertNotNull(Delegate);
            BFDebug.Assert(IsOnline);
            BFDebug.AssertNotNull(productId);
            Biller.ConfirmPendingPurchase(productId);
        }

        #endregion
    }
}
