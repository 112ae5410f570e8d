// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that registers the builder's products and declines every
// purchase, unless a test sets UnityPurchasing.StoreAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        /// <summary>
        /// Only Consumable exists here; Unity IAP also defines NonConsumable and Subscription.
        /// </summary>
        Consumable
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        // Every product the builder registered can be bought.
        public bool availableToPurchase
        {
            get { return true; }
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> list = new List<Product>();

        internal void Add(Product product)
        {
            list.Add(product);
        }

        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!products.Exists(p => p.id == id))
            {
                products.Add(new ProductDefinition(id));
            }
            return this;
        }
    }

    public class StandardPurchasingModule : AbstractPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public abstract class UnityPurchasing
    {
        // Host surface: only a test's own call sets this; while it is false every purchase is declined.
        public static bool StoreAnswersPaid;

        internal static void ResetStandIn()
        {
            StoreAnswersPaid = false;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new LocalStore(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                store.products.Add(new Product(definition));
            }
            // The listener is called back synchronously inside Initialize here; Unity IAP reports
            // the result later, asynchronously.
            listener.OnInitialized(store, store);
        }

        sealed class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly ProductCollection collection = new ProductCollection();

            public LocalStore(IStoreListener listener)
            {
                this.listener = listener;
            }

            public ProductCollection products
            {
                get { return collection; }
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null || collection.WithID(product.definition.id) != product)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!StoreAnswersPaid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    // The purchase is processed synchronously inside InitiatePurchase, and the
                    // returned PurchaseProcessingResult is ignored; Unity IAP answers later.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                // Any extension this store implements, IAppleExtensions included, is handed out on
                // every platform.
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null)
                {
                    // Restore reports success at once and replays no purchases through
                    // ProcessPurchase.
                    callback(true);
                }
            }
        }
    }
}
