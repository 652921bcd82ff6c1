/*
 * Initializes the Google Mobile Ads SDK with the configured app ID once; every ad wrapper's
 * constructor calls Configure, and the static flag makes later calls return at once.
 */
namespace RENLAVO {
using GoogleMobileAds.Api;


internal class _DDAdmobConfigAd {
    private static bool sIsInited = false;

    private _DDAdmobConfigAd() {
    }

        public static void Configure() {
        if (sIsInited)
        {
            return;

        }
        sIsInited = true;
                string appID = DDGlobalData.ANDROID_ADMOB_APPID;
                // Initialize the Google Mobile Ads SDK.
                MobileAds.Initialize(appID);
        }
}
}
