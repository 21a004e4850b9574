/*
 * Declares a priced store product that grants an amount of catnip.
 */
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo {

    public interface ICatnipBundle : IStoreProduct, IItemWithPrice {
        uint Catnip { get; }
    }

}
