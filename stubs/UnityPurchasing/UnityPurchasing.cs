// Stand-in for UnityEngine.Purchasing (Unity IAP): UnityPurchasing, the store's entry point.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Off: every purchase is declined (OnPurchaseFailed, PaymentDeclined). On: purchases go through (ProcessPurchase).
        // Nothing but a test sets it.
        public static bool sApprovePurchases;

        // OnInitialized with the builder's products on the next frame.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, builder.mProducts);
            Engine.Later(() => listener.OnInitialized(controller, controller));
        }
    }
}
