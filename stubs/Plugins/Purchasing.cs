// Stand-in for the billing service behind Unity IAP (UnityEngine.Purchasing): host catalogue; purchases are unpaid unless the host pays the next one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here; Unity IAP keeps it on the definition.
            products.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal Product[] all;

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        // Succeeds when the store's catalogue sells every product asked for.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Fails unless every product is in the catalogue; Unity IAP fails with
            // NoProductsAvailable only when none is, and calls back asynchronously, not inside
            // Initialize.
            if (!builder.products.All(p => StoreCatalogue.prices.ContainsKey(p.id)))
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            ProductCollection products = new ProductCollection
            {
                all = builder.products.Select(p => new Product
                {
                    definition = p,
                    metadata = new ProductMetadata { localizedPriceString = StoreCatalogue.prices[p.id] }
                }).ToArray()
            };
            listener.OnInitialized(new StoreController { listener = listener, products = products }, new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class StoreController : IStoreController
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            /// <summary>
            /// The listener is called before InitiatePurchase returns and its returned result is
            /// ignored; Unity IAP reports later and keeps a Pending purchase until it is confirmed.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                if (StoreCatalogue.paidNext)
                {
                    StoreCatalogue.paidNext = false;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }
        }
    }

    // Host side: what the store sells (product id -> localized price), and whether the next purchase gets paid.
    public static class StoreCatalogue
    {
        internal static Dictionary<string, string> prices = new Dictionary<string, string>();
        internal static bool paidNext;

        public static void Add(string id, string localizedPrice) { prices[id] = localizedPrice; }

        public static void Clear()
        {
            prices.Clear();
            paidNext = false;
        }

        public static void PayNextPurchase() { paidNext = true; }
    }
}
