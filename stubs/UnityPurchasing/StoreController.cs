// Stand-in for UnityEngine.Purchasing (Unity IAP): the store behind IStoreController, declining or approving as UnityPurchasing.sApprovePurchases says.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class StoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener mListener;

        public StoreController(IStoreListener aListener, List<Product> aProducts)
        {
            mListener = aListener;
            products = new ProductCollection(aProducts);
        }

        public ProductCollection products { get; }

        // The store answers on the next frame.
        public void InitiatePurchase(Product product)
        {
            Engine.Later(() =>
            {
                if (!UnityPurchasing.sApprovePurchases)
                {
                    mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "transaction of " + product.definition.id;
                product.receipt = "receipt of " + product.definition.id;
                // The returned result is ignored, so answering Pending changes nothing, unlike
                // Unity IAP.
                mListener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }
    }
}
