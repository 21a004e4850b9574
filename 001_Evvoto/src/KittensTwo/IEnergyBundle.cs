/*
 * Declares a priced store product that adds energy and permanently raises maximum energy.
 */
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo {

    public interface IEnergyBundle : IStoreProduct, IItemWithPrice {
        uint EnergyIncrease {get;}
        uint PermanentMaxEnergyIncrease {get;}
    }


}
