// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that declines payment unless a test marks a product paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing.Security
{
    internal static class SecurityPlaceholder { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
    public interface IAppleConfiguration : IStoreConfiguration { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id; this.storeSpecificId = storeSpecificId; this.type = type;
        }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true, where Unity takes this from the store's product metadata.
        /// </summary>
        public bool availableToPurchase => true;
        public bool hasReceipt => UnityPurchasing.IsPaid(definition.id);
    }

    public class ProductCollection
    {
        readonly Product[] items;
        internal ProductCollection(Product[] items) { this.items = items; }
        public Product[] all => items;
        public Product WithID(string id) => items.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        readonly StoreConfiguration configuration = new StoreConfiguration();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
            => new ConfigurationBuilder();

        public T Configure<T>() where T : IStoreConfiguration
            => configuration is T t ? t : default(T);

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!definitions.Any(d => d.id == id)) definitions.Add(new ProductDefinition(id, type));
            return this;
        }

        class StoreConfiguration : IAppleConfiguration { }
    }

    public static class UnityPurchasing
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.definitions.Select(d => new Product(d)).ToArray();
            var controller = new StoreController(listener, new ProductCollection(products));
            // Initialization finishes at once inside this call and never fails. Unity reports the
            // outcome later through OnInitialized or OnInitializeFailed.
            listener.OnInitialized(controller, controller);
        }

        public static void MarkPaidForTest(string productId) => paid.Add(productId);

        public static void ResetForTest() => paid.Clear();

        internal static bool IsPaid(string productId) => productId != null && paid.Contains(productId);

        class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener; this.products = products;
            }
            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || !products.all.Contains(product))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (product.hasReceipt)
                {
                    // The result of ProcessPurchase is ignored, so a Pending purchase is never
                    // delivered again, as Unity would do on a later start. A product marked paid
                    // goes through ProcessPurchase on every InitiatePurchase.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Debug.Log("Store: purchase of '" + product.definition.id + "' declined (unpaid)");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
