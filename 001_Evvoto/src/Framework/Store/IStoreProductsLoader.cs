/*
 * Loads the list of store products, optionally from a named file.
 */
using System.Collections.Generic;

namespace Evvoto.Framework.Store
{
    public interface IStoreProductsLoader
    {
        List<IStoreProduct> LoadProducts(string filename = null);
    }
}
