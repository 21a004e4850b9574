/*
 * A product as the billing service reports it: id, purchase type, availability, receipt and
 * payload, plus its price as a decimal and as localized strings.
 */
namespace Evvoto.Framework.Store
{
    public interface IBillerProduct
    {
        string Receipt { get; }
        bool IsAvailableToPurchase { get; }
        string Payload { get; }
        PurchaseType PurchaseType { get; }
        string Id { get; }
        decimal Price { get; }
        string LocalizedPriceString { get; }
        string LocalizedTitle { get; }
        string LocalizedDescription { get; }
        string CurrencyName { get; }
    }
}
