// Stand-in for UnityEngine.Purchasing (Unity IAP): IStoreListener, IStoreController, IExtensionProvider.
namespace UnityEngine.Purchasing
{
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

    /// <summary>
    /// Empty here; Unity IAP's version offers GetExtension.
    /// </summary>
    public interface IExtensionProvider
    {
    }
}
