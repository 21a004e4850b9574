// Stand-in for Unity IAP's configuration (UnityEngine.Purchasing.ConfigurationBuilder, the purchasing
// module and the Google Play configuration): keeps the products to offer; the public key is ignored.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule : IPurchasingModule, IGooglePlayConfiguration
    {
        /// <summary>
        /// Each call builds a new module here, whereas Unity's Instance hands back one shared
        /// module.
        /// </summary>
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }

        public void SetPublicKey(string key)
        {
        }
    }

    public class ConfigurationBuilder
    {
        private readonly IPurchasingModule module;
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

        private ConfigurationBuilder(IPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder(first);
        }

        public T Configure<T>()
        {
            return module is T ? (T)(object)module : default(T);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
