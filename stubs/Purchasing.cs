// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that can't be reached here: the
// store holds the products it is given and answers every purchase unpaid. Only a test's own call
// may set paysForTests, which makes it pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored, and the product is available at once, with no store
        /// queried.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Off: every purchase is declined. Nothing but a test's own call turns it on.
        /// </summary>
        public static bool paysForTests;

        /// <summary>
        /// OnInitialized runs before Initialize returns, with no store contacted. Unity IAP calls
        /// the listener later, asynchronously.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController { listener = listener, products = builder.products };
            listener.OnInitialized(controller, controller);
        }
    }

    class StoreController : IStoreController, IExtensionProvider
    {
        public IStoreListener listener;
        public ProductCollection products { get; set; }

        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.paysForTests)
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
