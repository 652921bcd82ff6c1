/*
 * Registers the Audience Network test device at most once per process; each Facebook ad
 * constructor calls Configure, and later calls return at once.
 */
using UnityEngine;
using AudienceNetwork;

namespace RENLAVO
{
    class _DDFacebookConfigAd
    {
        static bool sIsInited = false;
        _DDFacebookConfigAd()
        {
        }

# pragma warning restore 0414

        public static void Configure()
        {
            if (_DDFacebookConfigAd.sIsInited)
            {
                return;
            }

            _DDFacebookConfigAd.sIsInited = true;

            AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID");
        }
    }
}
