/*
 * A store product: an IItemWithPrice with an id, flags for consumable, subscription and
 * availability, a linked biller product, and loading from a dictionary.
 */
using System.Collections.Generic;

namespace Evvoto.Framework.Store
{
    public interface IStoreProduct : IItemWithPrice
    {
        IBillerProduct BillerProduct { get; set; }
        string Id { get; }
        bool IsConsumable { get; }
        bool IsSubscription { get; }
        bool IsAvailable { get; }
        void LoadFromDictionary(IDictionary<string, object> dictRepresentation);
    }
}
