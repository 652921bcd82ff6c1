/*
 * Wraps one AdMob interstitial as a lazily created singleton that starts loading as soon as it is
 * built. CreateInterstitialAd loads a new ad and retries after failures. PageAdShow reports false
 * at once when nothing is loaded or an ad is already up. Otherwise it shows the ad, and after the
 * ad closes it destroys it, reports whether the user left the app through the ad and loads the
 * next one. The mIsReady and mIsShowing flags carry this state between the methods.
 */
namespace RENLAVO
{
using GoogleMobileAds.Api;
using System;


public class _DDAdmobPageAD : IDDAdPage
    {
        private static _DDAdmobPageAD s_DDAdmobPageAD = null;
        private _DDAdmobPageAD()
        {
            _DDAdmobConfigAd.Configure();
            CreateInterstitialAd();
        }
        private void CreateInterstitialAd()
        {
            // A loaded ad is kept until it is shown and closed, so a reload request in that state
            // does nothing.
            if (mIsReady)
            {
                return;
            }
            mInterstitialAd = new InterstitialAd(DDGlobalData.ANDROID_ADMOB_PAGE);
            mInterstitialAd.OnAdFailedToLoad += (sender, args) =>
            {
                mInterstitialAd.Destroy();
                mInterstitialAd = null;
                // The failed ad is dropped and a fresh one is requested after a delay of 1,
                // repeating for as long as loads fail.
                DDMTDelayCallManager.sInstance.MTDelayCall(1, () =>
                {
                    CreateInterstitialAd();
                });
            };

            mInterstitialAd.OnAdLoaded += (sender, args) =>
                {
                    mIsReady = true;
                };
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("D275A7D896EB27899C6362F7D996050F")
                            .Build();
            mInterstitialAd.LoadAd(request);
        }
        public static _DDAdmobPageAD sInstance
        {
            get
            {
                if (s_DDAdmobPageAD == null)
                {
                    s_DDAdmobPageAD = new _DDAdmobPageAD();
                }

                return s_DDAdmobPageAD;
            }
        }

        #region IDDAdPage
        public bool PageAdIsReady()
        {
            return mIsReady;
        }
        public bool PageAdIsShowing()
        {
            return mIsShowing;
        }
        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // Every exit path reports through this wrapper, which logs and skips a null callback.
            Action<bool> tempBonusAction = (aSuccess) =>
            {
                DDLog.Log("tempBonusAction", aBonusAction);
                if (aBonusAction != null)
                {
                    aBonusAction(aSuccess);
                }
            };
            if (!mIsReady)
            {
                tempBonusAction(false);
                return;
            }
            if (mIsShowing)
            {
                tempBonusAction(false);
                return;
            }

            // The bonus flag is true at close only if the ad led the user out of the app during
            // this showing.
            mIsNeedBonus = false;
            mInterstitialAd.OnAdLeavingApplication += (sender, args) =>
    {
        mIsNeedBonus = true;
        DDInterface.sInstance.log.LogEvent("admob OnAdLeavingApplication");
    };
            mInterstitialAd.OnAdClosed += (sender, args) =>
            {
                DDLog.Log("Admob page 关闭了 mInterstitialAd.OnAdClosed");
                mInterstitialAd.Destroy();
                mInterstitialAd = null;
                // The callback is scheduled before the flags are cleared and gets mIsNeedBonus as
                // read when the delayed call runs.
                DDMTDelayCallManager.sInstance.MTDelayCall(0.1f, () =>
                {
                    tempBonusAction(mIsNeedBonus);
                });

                mIsReady = false;
                mIsShowing = false;
                DDMTDelayCallManager.sInstance.MTDelayCall(0.1f, () =>
                {
                    CreateInterstitialAd();
                });
            };
            mIsShowing = true;
            DDAd.sInstance.SkipNextBGSelfAd();
            mInterstitialAd.Show();
            DDInterface.sInstance.log.LogEvent("Admob Page Shown");
        }
        #endregion //IDDAdPage

        private InterstitialAd mInterstitialAd;

        private bool mIsReady = false;
        private bool mIsShowing = false;
        private bool mIsNeedBonus = false;
    }
}
