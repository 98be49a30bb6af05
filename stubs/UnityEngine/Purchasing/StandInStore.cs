// Stand-in for Unity IAP's UnityPurchasing and its store: initialises with the given products and answers every purchase unpaid.
// Every InitiatePurchase calls OnPurchaseFailed(PaymentDeclined); RestoreTransactions reports success with nothing restored.
// TEST-ONLY: StandInStore.PayNextPurchase(receipt) makes the next InitiatePurchase go to ProcessPurchase with that receipt.
// Only a test's own call may use it; no setting, file or start switches it.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.m_products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new StandInStore(listener, new ProductCollection(builder.m_products.Select(d => new Product(d))));
            listener.OnInitialized(store, store);
        }
    }

    public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static string s_nextReceipt;
        private readonly IStoreListener m_listener;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            m_listener = listener;
            this.products = products;
        }

        // TEST-ONLY (see the top of the file): the next purchase pays, with this receipt.
        public static void PayNextPurchase(string receipt)
        {
            s_nextReceipt = receipt ?? "";
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product)
            {
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            string receipt = s_nextReceipt;
            s_nextReceipt = null;
            if (receipt == null)
            {
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = receipt;
            m_listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback?.Invoke(true);
        }
    }
}
