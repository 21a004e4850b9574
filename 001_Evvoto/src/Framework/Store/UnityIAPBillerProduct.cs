/*
 * Adapts a Unity IAP Product to IBillerProduct, reading id, type, availability, receipt and store
 * metadata straight from the wrapped product on each access. Payload parses the receipt as JSON
 * and returns its developerPayload value. Equality is delegated to the wrapped Product, so two
 * wrappers are equal exactly when their Products are.
 */
using System;
using UnityEngine.Purchasing;

namespace Evvoto.Framework.Store {
    public class UnityIAPBillerProduct : IBillerProduct {
        public UnityIAPBillerProduct(Product product) {
            BFDebug.AssertNotNull(product);
            _ActualProduct = product;
        }


        #region IStoreProduct implementation
        public string Receipt { get { return _ActualProduct.receipt; }  }

        public bool IsAvailableToPurchase { get { return _ActualProduct.availableToPurchase; }  }

        /// <summary>
        /// Needs a receipt to exist, and each read parses the receipt again.
        /// </summary>
        public string Payload {
            get {
                BFDebug.AssertNotNull(Receipt);
                JSON obj = new JSON(Receipt);
                BFDebug.AssertNotNull(obj);
                var payload = obj.ToString(PayloadKey);
                BFDebug.AssertNotNull(payload);
                return payload;
            }
        }

        #endregion


        #region IStoreItem implementation
        /// <summary>
        /// Only NonConsumable and Subscription are mapped explicitly; Consumable and any other type
        /// become Consumable.
        /// </summary>
        public PurchaseType PurchaseType {
            get {
                var productType = _ActualProduct.definition.type;
                if(productType == ProductType.NonConsumable) {
                    return Evvoto.Framework.Store.PurchaseType.NonConsumable;
                } else if(productType == ProductType.Subscription) {
                    return Evvoto.Framework.Store.PurchaseType.Subscription;
                }
                return Evvoto.Framework.Store.PurchaseType.Consumable;

            }

        }

        public string Id { get { return _ActualProduct.definition.id; }  }

        #endregion


        #region IItemWithPrice implementation
        public decimal Price { get { return _ActualProduct.metadata.localizedPrice; }  }

        public string LocalizedPriceString { get { return _ActualProduct.metadata.localizedPriceString; }  }

        public string LocalizedTitle {
            get {
                string title = _ActualProduct.metadata.localizedTitle;
                //Some games return the product name in the title so we strip it if that's the case
                if(title.EndsWith("(Bread Kittens 2)")) {
                    // 17 is the length of the suffix tested above, so a 24-character title ending
                    // with it keeps its first 7 characters.
                    title = title.Substring(0, _ActualProduct.metadata.localizedTitle.Length-17);
                }
                return title;
            }
        }

        public string LocalizedDescription { get { return _ActualProduct.metadata.localizedDescription; } }

        public string CurrencyName { get { return _ActualProduct.metadata.isoCurrencyCode; } }

        #endregion

        #region Object overrides

        /// <summary>
        /// Only exact UnityIAPBillerProduct instances can match, not subclasses.
        /// </summary>
        public override bool Equals(object obj) {
            if(obj == null) { return false; }
            if(object.ReferenceEquals(this, obj)) { return true; }
            if(obj.GetType() != typeof(UnityIAPBillerProduct)) { return false; }
            var other = (UnityIAPBillerProduct)obj;
            return _ActualProduct.Equals(other._ActualProduct);
        }


        public override int GetHashCode() {
            return _ActualProduct != null ? _ActualProduct.GetHashCode() : 0;
        }

        #endregion

        #region Private Members
        private Product _ActualProduct;

        private const string PayloadKey = "developerPayload";
        #endregion
    }
}
