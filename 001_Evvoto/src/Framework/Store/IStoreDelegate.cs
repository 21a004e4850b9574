/*
 * Callbacks a store makes on connection, on purchase success, failure or deferral, and on restore
 * outcome. Initialize also belongs to the contract, and OnStoreDidBuyProduct returns a
 * StorePurchaseHandlingResult.
 */
namespace Evvoto.Framework.Store
{
    public interface IStoreDelegate
    {
        void Initialize();
        void OnStoreDidConnect();
        void OnStoreDidFailToConnect();
        StorePurchaseHandlingResult OnStoreDidBuyProduct(IStoreProduct product);
        void OnStoreDidFailPurchase(IStoreProduct product);
        void OnStoreDidRestoreTransactions();
        void OnStoreDidFailToRestoreTransactions();
        void OnStoreDidDeferPurchase(IStoreProduct product);
    }
}
