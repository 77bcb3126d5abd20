// Stand-in for Unity IAP (UnityEngine.Purchasing): lists the products the game adds and answers every purchase unpaid.
using System;
using System.Collections;
using System.Collections.Generic;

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

    public interface IStoreExtension { }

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
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return s_instance; }
    }

    // Store-specific ids of one product: { id, storeName } pairs.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> m_byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                m_byStore[store] = id;
        }

        internal string ForStore(string store, string fallback)
        {
            string id;
            return m_byStore.TryGetValue(store, out id) ? id : fallback;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        /// <summary>
        /// Both module arguments are ignored here, unlike Unity IAP, whose builder takes its store
        /// configuration from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The stand-in store is Google Play, as the game runs on Android.
            string storeId = storeIDs == null ? id : storeIDs.ForStore(GooglePlay.Name, id);
            m_products.RemoveAll(p => p.id == id);
            m_products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it is false for products the store did not
        /// return.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> m_products;
        internal ProductCollection(List<Product> products) { m_products = products; }

        public Product[] all { get { return m_products.ToArray(); } }

        public Product WithID(string id)
        {
            return m_products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The listener is called back before this returns, while Unity IAP answers later, after
        /// the store replies.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.m_products);
            if (builder.m_products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(store, store);
        }
    }
}
