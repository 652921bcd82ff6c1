// Stand-in for GoogleMobileAds (AdMob SDK): AdSize and AdPosition.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
