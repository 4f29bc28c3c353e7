// Stand-in for Unity IAP's products, purchase arguments and result/reason enums (UnityEngine.Purchasing).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity also has a `Subscription` product type.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;

        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        public void Add(Product product)
        {
            all.Add(product);
        }

        /// <summary>
        /// Matches `definition.id` only; Unity's `WithID` also falls back to the store-specific id.
        /// Unknown ids give null in both.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
