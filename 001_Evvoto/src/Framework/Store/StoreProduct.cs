/*
 * Base for catalogue products that start from loaded data and are later paired with a biller
 * product. Before pairing, Id and purchase type come from LoadFromDictionary. Once BillerProduct
 * is set, both come from the biller instead, and price, title, description and currency are read
 * only from it. Equality and hashing use Id, so they follow whichever source currently supplies
 * it.
 */
using System.Collections.Generic;

namespace Evvoto.Framework.Store {
    public abstract class StoreProduct : IItemWithPrice, IStoreProduct {
        protected StoreProduct() {}

        #region IStoreProduct implementation

        public IBillerProduct BillerProduct { get; set; }

        #endregion

        /// <summary>
        /// Id read from the loaded data; Id returns it only while no biller product is attached.
        /// </summary>
        public string _Id;

        private PurchaseType PurchaseTypeFromJson { get; set; }

        /// <summary>
        /// Expects string values under code and purchase-type. Any purchase type other than
        /// consumable or non-consumable, including a misspelt one, becomes Subscription, and a null
        /// type fails at Equals.
        /// </summary>
        public virtual void LoadFromDictionary(IDictionary<string, object> dictRepresentation) {
            Id = (string)dictRepresentation["code"];

            string purchaseType = (string)dictRepresentation["purchase-type"];
            PurchaseTypeFromJson = ( purchaseType.Equals("consumable") ? Evvoto.Framework.Store.PurchaseType.Consumable :
                                                         ( purchaseType.Equals("non-consumable") ?
                                                             Evvoto.Framework.Store.PurchaseType.NonConsumable :
                                                             Evvoto.Framework.Store.PurchaseType.Subscription));

        }

        #region IStoreItem implementation

        public string Id { get { return BillerProduct != null ? BillerProduct.Id : _Id; } private set{ _Id = value; } }

        protected virtual PurchaseType PurchaseType { get { return BillerProduct != null ? BillerProduct.PurchaseType : PurchaseTypeFromJson; } }

        public bool IsConsumable { get { return PurchaseType == PurchaseType.Consumable; } }

        public bool IsNonConsumable { get { return PurchaseType == PurchaseType.NonConsumable; } }

        public bool IsSubscription { get { return PurchaseType == PurchaseType.Subscription; } }

        /// <summary>
        /// False until a biller product is attached; Store uses this to drop products the biller
        /// did not return.
        /// </summary>
        public bool IsAvailable { get { return BillerProduct != null && BillerProduct.IsAvailableToPurchase; } }

        public virtual string IconName { get { return "bk_icon_coins"; } }

        /// <summary>
        /// This and the price members below read BillerProduct without a null check, so they need a
        /// paired product.
        /// </summary>
        public virtual string CurrencyName { get { return BillerProduct.CurrencyName; } }

        #endregion

        #region Object overrides

        /// <summary>
        /// Two products are equal only when they are of the same concrete class and have the same
        /// Id.
        /// </summary>
        public override bool Equals(object obj) {
            if(obj == null) { return false; }
            if(obj.GetType() != GetType()) { return false; }
            var other = (IStoreProduct)obj;
            return Id.Equals(other.Id);
        }


        public override int GetHashCode() {
            return Id.GetHashCode();
        }

        #endregion
        #region IItemWithPrice implementation

        public virtual decimal Price { get { return BillerProduct.Price; } }

        public virtual string LocalizedPrice { get { return BillerProduct.LocalizedPriceString; } }

        public virtual string LocalizedTitle { get { return BillerProduct.LocalizedTitle; }  }

        public virtual string LocalizedDescription { get { return BillerProduct.LocalizedDescription; } }

        #endregion

        public override string ToString() {
            return string.Format("[StoreProduct: Id={0}]", Id);
        }
    }
}
