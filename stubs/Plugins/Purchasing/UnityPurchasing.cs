// Stand-in for Unity IAP's set-up and store (UnityEngine.Purchasing): a billing service that answers
// unpaid. Initialize reports OnInitialized at once; a purchase is declined unless a test has set
// UnityPurchasing.ApprovePurchases; restore re-delivers the non-consumables bought in this process.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        /// <summary>
        /// Each call gives a new module, unlike Unity IAP, whose Instance returns one shared
        /// module.
        /// </summary>
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductCatalog.CatalogItem> catalogItems = new List<ProductCatalog.CatalogItem>();

        /// <summary>
        /// The module argument is ignored here.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }
    }

    public class UnityPurchasing
    {
        /// <summary>
        /// Set only by a test: purchases are approved instead of declined.
        /// </summary>
        public static bool ApprovePurchases;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener);
            foreach (var item in builder.catalogItems)
            {
                store.products.all.Add(new Product
                {
                    definition = new ProductDefinition
                    {
                        id = item.id,
                        type = item.type,
                        payout = item.payout == null ? null : new PayoutDefinition { type = item.payout.type, quantity = item.payout.quantity }
                    },
                    metadata = new ProductMetadata { localizedPrice = item.price, localizedPriceString = item.priceString }
                });
            }
            Console.WriteLine("[IAP] initialized with " + store.products.all.Count + " products");
            // OnInitialized comes even with no products; Unity IAP would call OnInitializeFailed
            // with NoProductsAvailable.
            listener.OnInitialized(store, store);
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>
        /// Ids of the products bought in this process.
        /// </summary>
        private static HashSet<string> bought = new HashSet<string>();
        private static int transactions;

        private IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        public StandInStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        public void InitiatePurchase(string productId)
        {
            Console.WriteLine("[IAP] purchase asked " + productId);
            var product = products.WithID(productId);
            // As in Unity IAP, an unknown product is only logged.
            if (product == null)
            {
                Console.WriteLine("[IAP] unknown product " + productId);
                return;
            }
            if (!UnityPurchasing.ApprovePurchases)
            {
                Console.WriteLine("[IAP] declined " + productId);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            bought.Add(productId);
            product.transactionID = "stand-in-" + (++transactions);
            Console.WriteLine("[IAP] approved " + productId + " " + product.transactionID);
            // The result of ProcessPurchase is dropped, so a Pending answer keeps nothing open as
            // Unity IAP would.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            Console.WriteLine("[IAP] confirm pending " + product.definition.id);
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        /// <summary>
        /// The callback is never called here, as nothing is deferred.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[IAP] restore asked");
            foreach (var product in products.all)
            {
                if (product.definition.type != ProductType.Consumable && bought.Contains(product.definition.id))
                {
                    Console.WriteLine("[IAP] restored " + product.definition.id);
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
            callback(true);
        }
    }
}
