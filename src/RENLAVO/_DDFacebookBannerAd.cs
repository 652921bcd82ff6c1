/*
 * Creates one Audience Network banner, starts loading it as soon as the singleton is built, and
 * shows it at the bottom of the screen once two things have both happened: a show request and a
 * successful load. The load callback and BannerAdShow each call _TryShowBanner, so the banner
 * appears whichever of the two comes first. A failed load is retried after 31 seconds if the view
 * still exists. BannerAdDestroy disposes the view and its handler object, and this instance never
 * builds another view after that.
 */
using UnityEngine;
using System;
using AudienceNetwork;

namespace RENLAVO
{
    class _DDFacebookBannerAd : IDDAdBanner
    {
        //=========
        // singleton
        //=========

        private static _DDFacebookBannerAd _sInstance = null;

        /// <summary>
        /// The first read runs the constructor, which configures the SDK and starts the first load.
        /// </summary>
        public static _DDFacebookBannerAd sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new _DDFacebookBannerAd();
                }

                return _sInstance;
            }
        }

        private AudienceNetwork.AdView mAdView;
        private GameObject mAdViewHandler;
        /// <summary>
        /// Set by BannerAdShow and cleared on destroy; a show needs this and mIsLoad both true.
        /// </summary>
        private bool mIsNeedShow;
        private bool mIsLoad;

#pragma warning disable 0414

        private _DDFacebookBannerAd()
        {
            _DDFacebookConfigAd.Configure();

            DDLog.Log("check IsNoAd");

            // When ads are off, mAdView stays null, so every later show attempt does nothing.
            if (DDAd.IsNoAd())
            {
                return;
            }

            string placementID = DDGlobalData.ANDROID_FACEBOOK_BANNER_KEY;

            DDLog.Log("fb banner placement", placementID);

            mAdView = new AdView(placementID, AdSize.BANNER_HEIGHT_50);

            mAdViewHandler = new GameObject("AdView_ADHandler");
            // The handler survives scene loads, so load and click callbacks keep reaching this
            // object.
            GameObject.DontDestroyOnLoad(mAdViewHandler);
            mAdView.Register(mAdViewHandler);

            mAdView.AdViewDidLoad = () =>
            {
                DDLog.Log("成功 AdViewDidLoad");
                this.mIsLoad = true;
                this._TryShowBanner();
            };

            mAdView.AdViewDidFailWithError = (error) =>
          {
              DDLog.Log("错误", error);
              // The null check skips the retry if the banner was destroyed during the 31-second
              // wait.
              DDDelay.DelayCall(31.0f, () =>
              {
                  if (this.mAdView != null)
                  {
                      this.mAdView.LoadAd();
                  }
              });
          };

            mAdView.AdViewWillLogImpression = () =>
            {
                DDInterface.sInstance.log.LogEvent("FB Banner Shown");
            };

            mAdView.AdViewDidClick = () =>
            {
                DDInterface.sInstance.log.LogEvent("FB Banner Click");
            };

            mAdView.LoadAd();
        }

        void _DestroyBanner()
        {
            // Flags are cleared first so that a late load callback cannot try to show a disposed
            // view.
            this.mIsLoad = false;
            this.mIsNeedShow = false;

            if (this.mAdView != null)
            {
                try
                {
                    this.mAdView.Dispose();
                }
                catch (System.Exception e)
                {
                }
                this.mAdView = null;
            }

            if (mAdViewHandler)
            {
                GameObject.Destroy(mAdViewHandler);
                mAdViewHandler = null;
            }
        }



        void _TryShowBanner()
        {
            // A banner that loaded before ads were turned off is torn down here instead of shown.
            if (DDAd.IsNoAd())
            {
                this.BannerAdDestroy();
                return;
            }

            DDLog.Log("_ShowBanner", mIsNeedShow, mIsLoad);

            if (this.mIsNeedShow == true &&
                 this.mIsLoad == true &&
                this.mAdView != null)
            {
                this.mAdView.Show(AdPosition.BOTTOM);
            }

        }

        /// <summary>
        /// aBottom is not read; the banner is always placed at AdPosition.BOTTOM.
        /// </summary>
        public void BannerAdShow(bool aBottom = true)
        {
            this.mIsNeedShow = true;
            this._TryShowBanner();
        }

        public void BannerAdDestroy()
        {
            this.mIsNeedShow = false;
            this._DestroyBanner();
        }
    }
}
