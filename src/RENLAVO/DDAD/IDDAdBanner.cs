/*
 * Banner ad control: show it, at the bottom by default, or destroy it.
 */
namespace RENLAVO
{
    public interface IDDAdBanner
    {
        void BannerAdShow(bool aBottom = true);
        void BannerAdDestroy();
    }
}
