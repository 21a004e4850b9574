namespace Evvoto.Framework.Store
{
    /// <summary>
    /// What the store's delegate did with a bought product. Only Finished lets the biller complete
    /// the purchase at once; Complete leaves it pending until FinishPurchaseForProductWithId.
    /// </summary>
    public enum StorePurchaseHandlingResult
    {
        Complete,
        Finished,
        FailedValidation
    }
}
