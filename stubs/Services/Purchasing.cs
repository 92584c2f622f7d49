// Plain stand-in for Unity IAP (UnityEngine.Purchasing): a local store that answers every purchase unpaid, unless a test asks for a paid one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class IDs : IEnumerable
    {
        /// <summary>
        /// The store IDs are discarded, and the collection enumerates as empty.
        /// </summary>
        public void Add(string id, params string[] stores) { }
        IEnumerator IEnumerable.GetEnumerator() => Array.Empty<object>().GetEnumerator();
    }

    public class ProductDefinition(string id)
    {
        public string id { get; } = id;
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }
        /// <summary>
        /// Every product is always purchasable here, whereas in Unity IAP this depends on the store
        /// knowing the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt => receipt != null;
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }

        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the id is kept; the product type and store IDs are dropped.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool nextPaid;

        // Answers at once: the store holds the products added to the builder.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, new ProductCollection(builder.products.Select(d => new Product(d)).ToArray()));
            // The listener hears OnInitialized before Initialize returns. Unity IAP answers
            // asynchronously and can report an initialization failure instead.
            listener.OnInitialized(store, store);
        }

        // Only tests call this: the next InitiatePurchase is answered as paid.
        internal static void MakeNextPurchasePaidForTest() => nextPaid = true;
    }

    class Store(IStoreListener listener, ProductCollection products) : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public ProductCollection products { get; } = products;

        public void InitiatePurchase(Product product)
        {
            // Unless a test has asked for a paid purchase, every purchase fails at once with
            // PaymentDeclined. Unity IAP would open the store's purchase flow and answer later.
            if (!UnityPurchasing.nextPaid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            UnityPurchasing.nextPaid = false;
            product.transactionID = "GPA.0000-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            product.receipt = GooglePlayReceipt(product);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        // Google Play's layout: the Payload is JSON text whose "json" member is the purchase data's JSON text.
        static string GooglePlayReceipt(Product p)
        {
            var o = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            string json = JsonSerializer.Serialize(new
            {
                orderId = p.transactionID,
                packageName = Application.identifier,
                productId = p.definition.id,
                purchaseToken = "token-" + Guid.NewGuid().ToString("N")
            }, o);
            string payload = JsonSerializer.Serialize(new { json, signature = "stand-in-signature" }, o);
            return JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = p.transactionID, Payload = payload }, o);
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

        /// <summary>
        /// This always reports failure and restores nothing, unlike Unity IAP's Apple restore,
        /// which reports whether restoring succeeded.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
