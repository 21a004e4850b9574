/*
 * Callbacks a biller makes on initialization, on purchase completion, failure or deferral, and on
 * restore success or failure. The completion callback hands a StorePurchaseHandlingResult back to
 * the biller.
 */
namespace Evvoto.Framework.Store
{
    public interface IBillerDelegate
    {
        void OnBillerDidInitialize();
        void OnBillerDidFailToInitialize();
        StorePurchaseHandlingResult OnBillerPurchaseComplete(IBillerProduct product);
        void OnBillerPurchaseFailed(IBillerProduct product);
        void OnBillerDidRestoreTransactions();
        void OnBillerDidFailToRestoreTransactions();
        void OnBillerPurchaseDeferred(IBillerProduct product);
    }
}
