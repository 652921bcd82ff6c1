/*
 * The three kinds a purchasable item can be declared as.
 */
namespace RENLAVO
{
    public enum DDIAPItemType
    {
        ConsumableItem,
        NonConsumableItem,
        SubscriptionItem,
    }
}
