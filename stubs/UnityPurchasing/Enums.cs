// Stand-in for UnityEngine.Purchasing (Unity IAP): the enums.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public enum InitializationFailureReason
    {
    }

    /// <summary>
    /// Unity IAP also defines Pending here.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }
}
