/*
 * Anything shown with a price: a decimal and a localized price, a title, an icon name and a
 * currency name.
 */
namespace Evvoto.Framework.Store
{
    public interface IItemWithPrice
    {
        decimal Price { get; }
        string LocalizedPrice { get; }
        string LocalizedTitle { get; }
        string IconName { get; }
        string CurrencyName { get; }
    }
}
