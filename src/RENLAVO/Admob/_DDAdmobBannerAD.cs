/*
 * Shows one AdMob smart banner through a lazily created singleton whose constructor configures the
 * SDK first. BannerAdShow creates the view, hooks its events and starts a load. A failed load
 * discards the view and schedules a retry through DDMTDelayCallManager. BannerAdDestroy clears
 * both the view and any pending retry, so the two methods share the view and retry-handle fields.
 */
namespace RENLAVO {
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System.Collections;

public class _DDAdmobBannerAD : IDDAdBanner {
    private static _DDAdmobBannerAD _sInstance = null;
    private _DDAdmobBannerAD() {
                _DDAdmobConfigAd.Configure();
        }

        public static _DDAdmobBannerAD sInstance {
                get {
                if (_sInstance == null) {
                                _sInstance = new _DDAdmobBannerAD();
                        }
                return _sInstance;
                }
        }

    private BannerView mBannerView;
    /// <summary>
    /// Handle of the pending retry call, kept so BannerAdDestroy can cancel it.
    /// </summary>
    private IEnumerator mBannerReCreater = null;
    /// <summary>
    /// Counts failures in a row and is reset only by a successful load; retries run while it is
    /// below 10, so the tenth failure in a row stops them.
    /// </summary>
    private int mFailedTimes;
    public void BannerAdShow(bool bottom = true) {
    if (mBannerView != null) {
            return;

        }

                // The view is null here, so this only cancels a retry that is still pending.
                BannerAdDestroy();

                mBannerView = new BannerView(DDGlobalData.ANDROID_ADMOB_BANNER, AdSize.SmartBanner, bottom ? AdPosition.Bottom : AdPosition.Top);

                AdRequest request = new AdRequest.Builder()
                .AddTestDevice("D275A7D896EB27899C6362F7D996050F")
                                .Build();
        mBannerView.OnAdLoaded += (sender, e) =>
        {
            mFailedTimes = 0;
        };
        mBannerView.OnAdFailedToLoad += (sender, e) =>
        {
            mBannerView.Destroy();
            mBannerView = null;

            mFailedTimes++;
            if (mFailedTimes < 10)
            {
                mBannerReCreater = DDMTDelayCallManager.sInstance.MTDelayCall(2, () =>
                {
                    mBannerReCreater = null;
                    // Reuses the caller's position for the new attempt.
                    BannerAdShow(bottom);
                    DDInterface.sInstance.log.LogEvent("admob banner.Show()");
                });
            }
        };
        mBannerView.OnAdLeavingApplication += (sender, e) =>
        {
            DDInterface.sInstance.log.LogEvent("admob banner.OnAdLeavingApplication()");
        };

        mBannerView.LoadAd(request);
        }

        public void BannerAdDestroy() {
        if (mBannerView != null)
        {
            mBannerView.Destroy();
            mBannerView = null;
        }
        if (mBannerReCreater != null)
        {
            DDMTDelayCallManager.sInstance.MTKillDelayCall(mBannerReCreater);
            mBannerReCreater = null;
        }
        }
}
}
