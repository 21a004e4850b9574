/*
 * Builds the store catalogue from a JSON text resource. Each top-level key names a product. Its
 * object is copied, tagged with the key as "code", and routed by its "type" string to a product
 * created through the injected instance provider. That product then fills itself from the
 * dictionary. Product order follows the key order of the deserialized dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;
using Evvoto.Framework.Store;
using MiniJSON;
using strange.framework.api;

namespace Evvoto.KittensTwo
{
    public class JSonStoreProductsLoader : IStoreProductsLoader
    {
        public JSonStoreProductsLoader ()
        {
        }

        [Inject]
        public IInstanceProvider InstanceProvider
        {
            get;
            set;
        }

        public List<IStoreProduct> LoadProducts(string filename = null)
        {
            // Null selects the default resource path; an empty string is passed through as given.
            filename = filename != null ? filename : "Json/ProductsJSON_Android";
            List<IStoreProduct> products = new List<IStoreProduct>();

            TextAsset ta = (TextAsset)Resources.Load(filename, typeof(TextAsset)); 
            var tempDict = Json.Deserialize(ta.text) as Dictionary<string, object>;
            foreach (string key in tempDict.Keys)
            {
                // Copying keeps the added "code" entry out of the deserialized table; the cast
                // throws if a value is not a JSON object.
                Dictionary<string, object> dict = new Dictionary<string, object>( (Dictionary<string, object>)tempDict[key] );
                dict["code"] = key;

                if (dict["type"].Equals("catnip bundle"))
                {
                    ICatnipBundle cb = InstanceProvider.GetInstance<ICatnipBundle>();
                    cb.LoadFromDictionary(dict);
                    products.Add(cb);
                }
                else if (dict["type"].Equals("subscription chest"))
                {
                    ISubscriptionChest sc = InstanceProvider.GetInstance<ISubscriptionChest>();
                    sc.LoadFromDictionary(dict);
                    products.Add(sc);
                }
                else if (dict["type"].Equals("energy"))
                {
                    IEnergyBundle sc = InstanceProvider.GetInstance<IEnergyBundle>();
                    sc.LoadFromDictionary(dict);
                    products.Add(sc);
                }
                else
                {
                    // Unrecognised types are asserted against and then skipped, so the returned
                    // list leaves them out.
                    BFDebug.Assert(false, "The type of procuct is not recognized or does not exist");  
                }
            }

            return products;
        }
    }
}
