// Stands in for Unity IAP (UnityEngine.Purchasing), the app store.
// A plain stand-in, not the real SDK: it never takes a payment; every purchase is declined
// unless a test has called UnityPurchasing.AcceptPaymentsForTest() since this start began (EngineHost.Reset).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity IAP's PurchaseFailureReason also has members such as UserCancelled and
    /// ProductUnavailable; this stub reports only these two.
    /// </summary>
    public enum PurchaseFailureReason { PaymentDeclined, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        /// <summary>
        /// Unity IAP passes PurchaseEventArgs and expects a PurchaseProcessingResult back; here it
        /// gets the product id and returns nothing.
        /// </summary>
        void ProcessPurchase(string productId);
        void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public static class UnityPurchasing
    {
        internal static bool acceptPayments;

        public static void AcceptPaymentsForTest() { acceptPayments = true; }

        public static void Initialize(IStoreListener listener, params string[] productIds)
        {
            var store = new Store(listener, productIds);
            Debug.Log("Store: initialising with products " + string.Join(", ", productIds));
            EngineHost.Post(() => listener.OnInitialized(store));
        }

        sealed class Store : IStoreController
        {
            readonly IStoreListener listener;
            readonly HashSet<string> products;

            public Store(IStoreListener listener, string[] productIds)
            {
                this.listener = listener;
                products = new HashSet<string>(productIds);
            }

            public void InitiatePurchase(string productId)
            {
                if (!products.Contains(productId))
                    Answer(productId, PurchaseFailureReason.Unknown, "unknown product");
                else if (!acceptPayments)
                    Answer(productId, PurchaseFailureReason.PaymentDeclined, "payment declined");
                else
                {
                    Debug.Log("Store: purchase of " + productId + " accepted (test payments)");
                    EngineHost.Post(() => listener.ProcessPurchase(productId));
                }
            }

            void Answer(string productId, PurchaseFailureReason reason, string why)
            {
                Debug.Log("Store: purchase of " + productId + " failed - " + why);
                EngineHost.Post(() => listener.OnPurchaseFailed(productId, reason));
            }
        }
    }
}
