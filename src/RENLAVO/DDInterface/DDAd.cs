/*
 * Wraps the ad object taken from DDInterface.sInstance.ad in a lazily created singleton and adds a
 * no-ads switch kept in PlayerPrefs. When the switch is set, banner shows are skipped and page ads
 * report not ready. PageAdShow then calls its callback with false at once instead of showing
 * anything. Reward ads are forwarded unchanged, so they keep working after no ads is bought.
 */
using System;
using UnityEngine;

namespace RENLAVO
{
    public class DDAd : IDDAD
    {
        const string BUY_NO_AD_KEY = "DDAd_BuyNoAD";

        private static DDAd _sInstance = null;

        public static DDAd sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new DDAd();
                }
                return _sInstance;
            }
        }

        IDDAD mAd;

        /// <summary>
        /// The ad object is captured once, so DDInterface.sInstance.ad must be set before sInstance
        /// is first read; a later change to it is not seen here.
        /// </summary>
        private DDAd()
        {
            mAd = DDInterface.sInstance.ad;
        }

        public static bool IsNoAd()
        {
            // A missing key reads as 0, so ads show until a purchase is recorded.
            return PlayerPrefs.GetInt(BUY_NO_AD_KEY, 0) == 1;
        }

        public void SetBuyNoADSuccess(bool aSuccess)
        {
            PlayerPrefs.SetInt(BUY_NO_AD_KEY, aSuccess ? 1 : 0);
            // Saving at once keeps the purchase even if the app is killed right after. Passing
            // false only clears the flag; no banner comes back until the next BannerAdShow.
            PlayerPrefs.Save();
            if (aSuccess)
            {
                mAd.BannerAdDestroy();
            }
        }

        public bool IsQuickRewardMode()
        {
            return false;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the ad object is any type other than
        /// DDMobileAd; DDReview calls this before opening the store page.
        /// </summary>
        public void SkipNextBGSelfAd()
        {
            ((DDMobileAd)mAd).mySkipNextBGSelfAd();
        }

        #region IDDAdBanner
        public void BannerAdShow(bool aBottom = true)
        {
            if (IsNoAd())
            {
                return;
            }
            mAd.BannerAdShow(aBottom);
        }

        public void BannerAdDestroy()
        {
            mAd.BannerAdDestroy();
        }
        #endregion IDDAdBanner

        #region IDDAdReward
        public bool RewardAdIsReady()
        {
            return mAd.RewardAdIsReady();
        }

        public bool RewardAdIsShowing()
        {
            return mAd.RewardAdIsShowing();
        }

        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            mAd.RewardAdShow(aBonusAction);
        }
        #endregion IDDAdReward

        #region IDDAdPage
        public bool PageAdIsReady()
        {
            // The no-ads flag is checked first, so the platform ad is not queried once it is set.
            return !IsNoAd() && mAd.PageAdIsReady();
        }

        public bool PageAdIsShowing()
        {
            return mAd.PageAdIsShowing();
        }

        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // With no ads bought, the callback still runs, with false, so a caller that continues
            // from the callback still goes on.
            if (IsNoAd())
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }
            mAd.PageAdShow(aBonusAction);
        }
        #endregion IDDAdPage
    }
}
