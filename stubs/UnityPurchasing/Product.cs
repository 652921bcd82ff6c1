// Stand-in for UnityEngine.Purchasing (Unity IAP): Product, ProductDefinition, ProductMetadata, ProductCollection, PurchaseEventArgs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition aDefinition)
        {
            definition = aDefinition;
            metadata = new ProductMetadata(aDefinition.id);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase
        {
            // Always true here; in Unity IAP it depends on the store.
            get { return true; }
        }
        public bool hasReceipt
        {
            get { return receipt != null; }
        }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string aId)
        {
            id = aId;
        }

        public string id { get; }
        public string storeSpecificId
        {
            // Always the plain id here; Unity IAP can map another store id.
            get { return id; }
        }
    }

    // What the store tells of a product: its id as the title, no price.
    public class ProductMetadata
    {
        internal ProductMetadata(string aTitle)
        {
            localizedTitle = aTitle;
        }

        public string localizedTitle { get; }
        public string localizedPriceString
        {
            get { return string.Empty; }
        }
    }

    public class ProductCollection
    {
        internal ProductCollection(List<Product> aProducts)
        {
            set = new HashSet<Product>(aProducts);
        }

        public HashSet<Product> set { get; }

        public Product WithID(string id)
        {
            return set.FirstOrDefault(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product aProduct)
        {
            purchasedProduct = aProduct;
        }

        public Product purchasedProduct { get; }
    }
}
