/*
 * In-app purchase contract: registering item IDs by kind, buying and restoring through
 * IDDIAPCallback delegates, and reading product names and prices, with a check for whether product
 * info exists.
 */
namespace RENLAVO
{
    public interface IDDIAP
    {
        void RegComsumable可消耗(string aItemID);
        void RegNonComsumable不可消耗(string aItemID);
        void RegSubscription订阅(string aItemID);
        void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought);
        void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore);
        void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy);
        bool HasProductInfo();
        string GetProductName(string aItemID);
        string GetProductPrice(string aItemID);
        void Init();
    }
}
