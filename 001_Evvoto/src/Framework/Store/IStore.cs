/*
 * The game's store, which connects and lists all its products as well as its subscriptions and
 * consumables. It buys products, restores and finishes purchases, finds products by id, and
 * reports to its IStoreDelegate.
 */
using System.Collections.Generic;

namespace Evvoto.Framework.Store
{
    public interface IStore
    {
        IStoreDelegate Delegate { get; set; }
        List<IStoreProduct> AvailableProducts { get; }
        List<IStoreProduct> Subscriptions { get; }
        List<IStoreProduct> Consumables { get; }
        bool IsOnline { get; }
        void Connect();
        void BuyProduct(IStoreProduct product);
        IStoreProduct ProductWithId(string productId);
        void RestorePurchases();
        void FinishPurchaseForProductWithId(string productId);
    }
}
