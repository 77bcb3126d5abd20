// Stand-in for the app store behind Unity IAP: every purchase is declined (unpaid) unless a test approved it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal static int s_approvedForTest;

        readonly IStoreListener m_listener;
        readonly ProductCollection m_products;

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            m_listener = listener;
            m_products = new ProductCollection(definitions.ConvertAll(d => new Product(d)));
        }

        // Test-only: the next purchase is paid and handed to ProcessPurchase with a receipt. Nothing in the game, host or settings calls it.
        public static void ApproveNextPurchaseForTest()
        {
            s_approvedForTest++;
        }

        public ProductCollection products { get { return m_products; } }

        public void InitiatePurchase(Product product)
        {
            if (product == null || m_products.WithID(product.definition.id) != product)
            {
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            if (s_approvedForTest <= 0)
            {
                Console.WriteLine("Store: purchase of " + product.definition.id + " declined (not paid)");
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            s_approvedForTest--;
            string transactionId = Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"" + GooglePlay.Name + "\",\"TransactionID\":\"" + transactionId +
                              "\",\"Payload\":\"{\\\"productId\\\":\\\"" + product.definition.storeSpecificId + "\\\"}\"}";
            Console.WriteLine("Store: purchase of " + product.definition.id + " paid (test), transaction " + transactionId);
            m_listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Consumables are never restored: nothing to give back.
            if (callback != null)
                callback(true);
        }
    }
}
