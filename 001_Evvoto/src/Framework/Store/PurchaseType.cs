/*
 * The three purchase kinds an IBillerProduct reports through its PurchaseType.
 */
namespace Evvoto.Framework.Store
{
    public enum PurchaseType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
