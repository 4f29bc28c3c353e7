// Stand-in for Unity IAP's ConfigurationBuilder and StandardPurchasingModule (UnityEngine.Purchasing).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored; Unity's builder takes its stores from it.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
