/*
 * Declares a priced merchant item that grants a settable amount of gold.
 */
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo {
    public interface IGoldBundle : IItemWithPrice, IMerchantItem {
        uint GoldAmount { get; set; }        
    }
}
