// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing). There is no store here: the
// store answers unpaid, declining every purchase through OnPurchaseFailed. Nothing makes it pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public interface IPurchasingModule { }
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
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> productos = new List<Product>();
        public static ConfigurationBuilder Instance(IPurchasingModule modulo) => new ConfigurationBuilder();
        /// <summary>
        /// The product type is ignored here, whereas Unity keeps it in the product's definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType tipo)
        {
            productos.Add(new Product(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId => id;
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true here, whereas in Unity it is false for a product the store does not offer.
        /// </summary>
        public bool availableToPurchase => true;
        public Product(string id) { definition = new ProductDefinition(id); }
    }

    public class ProductCollection
    {
        internal readonly List<Product> todos;
        internal ProductCollection(List<Product> productos) { todos = productos; }
        public Product WithID(string id) => todos.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product producto) { purchasedProduct = producto; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// OnInitialized is called at once, before Initialize returns, whereas Unity calls it
        /// later, once the store has answered.
        /// </summary>
        public static void Initialize(IStoreListener oyente, ConfigurationBuilder constructor) =>
            oyente.OnInitialized(new Tienda(oyente, constructor.productos), new Extensiones());

        class Extensiones : IExtensionProvider { }

        class Tienda : IStoreController
        {
            readonly IStoreListener oyente;
            public ProductCollection products { get; }
            public Tienda(IStoreListener oyente, List<Product> productos) { this.oyente = oyente; products = new ProductCollection(productos); }
            public void InitiatePurchase(Product producto) => oyente.OnPurchaseFailed(producto, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
