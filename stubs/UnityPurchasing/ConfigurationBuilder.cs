// Stand-in for UnityEngine.Purchasing (Unity IAP): ConfigurationBuilder and StandardPurchasingModule.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal readonly List<Product> mProducts = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            // The product type is dropped; Unity IAP keeps it.
            mProducts.Add(new Product(new ProductDefinition(id)));
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}
