// Stand-in for Unity IAP's Product and its parts (UnityEngine.Purchasing): definition (id, type,
// payout), metadata (prices) and the transaction id of its last purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
        /// <summary>
        /// Null when the product has no payout.
        /// </summary>
        public PayoutDefinition payout { get; internal set; }
    }

    public class PayoutDefinition
    {
        public PayoutType type { get; internal set; }
        public double quantity { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }
}
