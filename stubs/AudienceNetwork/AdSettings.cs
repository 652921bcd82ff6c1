// Stand-in for AudienceNetwork (Facebook Audience Network): AdSettings.
namespace AudienceNetwork
{
    public static class AdSettings
    {
        public static void AddTestDevice(string deviceID)
        {
        }
    }
}
