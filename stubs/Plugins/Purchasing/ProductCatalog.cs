// Stand-in for Unity IAP's product catalog (UnityEngine.Purchasing): read from the text asset
// Resources/IAPProductCatalog, {"products":[{"id","type","price","priceString","payout":{"type","quantity"}}]}
// (payout may be absent).
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine.Purchasing
{
    public class ProductCatalog
    {
        [JsonInclude]
        internal List<CatalogItem> products = new List<CatalogItem>();

        public static ProductCatalog LoadDefaultCatalog()
        {
            var options = new JsonSerializerOptions { IncludeFields = true };
            options.Converters.Add(new JsonStringEnumConverter());
            return JsonSerializer.Deserialize<ProductCatalog>(Resources.Load<TextAsset>("IAPProductCatalog").text, options);
        }

        internal class CatalogItem
        {
            public string id;
            public ProductType type;
            public decimal price;
            public string priceString;
            public CatalogPayout payout;
        }

        internal class CatalogPayout
        {
            public PayoutType type;
            public double quantity;
        }
    }

    public class IAPConfigurationHelper
    {
        public static void PopulateConfigurationBuilder(ref ConfigurationBuilder builder, ProductCatalog catalog)
        {
            // Appends the parsed catalog items unchanged to the builder's list, unlike Unity,
            // which registers each valid product with its store IDs through AddProduct.
            builder.catalogItems.AddRange(catalog.products);
        }
    }
}
