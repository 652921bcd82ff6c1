// Stand-in for GoogleMobileAds (AdMob SDK): MobileAds.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
