/*
 * Wraps one Audience Network interstitial that begins loading when the singleton is built and is
 * rebuilt after each close or load failure. PageAdShow checks the loaded and showing flags, stores
 * the caller's callback in mBonusAction and shows the ad. The close callback later reports whether
 * the user clicked, and a load failure reports false. _Reload disposes the old ad and its handler,
 * clears every flag and the stored callback, then creates and loads a fresh ad, so each
 * interstitial object serves at most one show.
 */
using UnityEngine;
using System;
using AudienceNetwork;

namespace RENLAVO
{
    class _DDFacebookPageAd : IDDAdPage
    {
        //=========
        // singleton
        //=========

        private static _DDFacebookPageAd _sInstance = null;

        public static _DDFacebookPageAd sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new _DDFacebookPageAd();
                }

                return _sInstance;
            }
        }

        private AudienceNetwork.InterstitialAd mInterstitialAd;
        private GameObject mPageHandler;

        /// <summary>
        /// Set only by the load callback and cleared only by _Reload; PageAdShow refuses to show
        /// while it is false.
        /// </summary>
        private bool mIsLoaded = false;
        private bool mIsShowing = false;
        private bool mIsClicked = false;
        /// <summary>
        /// Holds the pending caller callback between Show and close; it is set to null after it
        /// fires so it fires only once.
        /// </summary>
        private Action<bool> mBonusAction;

#pragma warning disable 0414

        private _DDFacebookPageAd()
        {
            _DDFacebookConfigAd.Configure();
            this._CreatePageAd();
        }

#pragma warning restore 0414

        private void _CreatePageAd()
        {
            if (DDAd.IsNoAd())
            {
                return;
            }

            // Prevents a second ad while one exists; _Reload nulls the field through
            // _DestroyPageAd before it calls this.
            if (this.mInterstitialAd != null)
            {
                return;
            }

            string placementID = DDGlobalData.ANDROID_FACEBOOK_PAGE_KEY;

            DDLog.Log(placementID);
            this.mInterstitialAd = new AudienceNetwork.InterstitialAd(placementID);

            this.mPageHandler = new GameObject("InterstitialAd_AdHandler");
            GameObject.DontDestroyOnLoad(mPageHandler);
            mInterstitialAd.Register(mPageHandler);

            mInterstitialAd.InterstitialAdDidLoad = () =>
            {
                DDLog.Log("fb page mIsLoaded = true");
                this.mIsLoaded = true;

            };

            mInterstitialAd.InterstitialAdDidFailWithError = (error) =>
            {
                DDLog.Log("Page IS Loaded?", mIsLoaded);
                // An error that arrives after a successful load returns here: no callback fires
                // and no reload is scheduled.
                if (true == mIsLoaded) return;

                DDLog.Log("FB interstitialAd error", error);

                // A caller still waiting on a show gets false.
                if (null != mBonusAction)
                {
                    mBonusAction(false);
                    mBonusAction = null;
                }

                // Waits 31 seconds and then rebuilds the ad, which starts another load attempt.
                DDDelay.DelayCall(31.0f, () =>
                {
                    this._Reload();
                });

            };

            mInterstitialAd.InterstitialAdDidClick = () =>
            {
                mIsClicked = true;
                
                DDInterface.sInstance.log.LogEvent("FB Page Click");
            };

            mInterstitialAd.InterstitialAdDidClose = () =>
            {
                if (null != mBonusAction)
                {
                    // Passes whether a click came before the close. For example, click then close
                    // gives true, and close alone gives false.
                    mBonusAction(mIsClicked);
                    mBonusAction = null;
                }

                // The 1-second delay lets the close finish before the ad object is disposed and
                // replaced.
                DDDelay.DelayCall(1.0f, () =>
                {
                    this._Reload();
                });
            };

            this.mInterstitialAd.LoadAd();
        }

        private void _DestroyPageAd()
        {
            if (this.mInterstitialAd != null)
            {
                try
                {
                    this.mInterstitialAd.Dispose();
                }
                catch (System.Exception e) { }

                this.mInterstitialAd = null;
            }

            if (this.mPageHandler)
            {
                GameObject.Destroy(this.mPageHandler);
                this.mPageHandler = null;
            }
        }

        private void _Reload()
        {
            this._DestroyPageAd();
            this.mIsShowing = false;
            this.mIsClicked = false;
            this.mIsLoaded = false;
            // Any callback still stored at this point is dropped without being called.
            this.mBonusAction = null;

            this._CreatePageAd();
        }

        public bool PageAdIsReady()
        {
            return this.mIsLoaded;
        }

        public bool PageAdIsShowing()
        {
            return this.mIsShowing;
        }

        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // The wrapper lets callers pass null while every path below still calls it.
            Action<bool> inBonusAction = (_aIsClicked) =>
            {
                if (aBonusAction != null)
                {
                    aBonusAction(_aIsClicked);
                }
            };

            DDLog.Log("this.PageAdIsReady()",this.PageAdIsReady());
            DDLog.Log("this.PageAdIsShowing()",this.PageAdIsShowing());

            DDLog.Log("mInterstitialAd.IsValid()",mInterstitialAd != null && mInterstitialAd.IsValid());

            DDLog.Log("PageAdShow",1);
            
            // Both early exits report false right away, before anything is shown.
            if (this.PageAdIsReady() == false)
            {
                inBonusAction(false);
                return;
            }

            DDLog.Log("PageAdShow",2);

            if (this.PageAdIsShowing() == true)
            {
                inBonusAction(false);
                return;
            }

            DDLog.Log("PageAdShow",3);

            if (this.mInterstitialAd != null)
            {
                // The flag stays true until _Reload clears it, so a second show is refused while
                // this ad is open.
                this.mIsShowing = true;
                this.mBonusAction = inBonusAction;

                DDLog.Log("PageAdShow",4);
                DDAd.sInstance.SkipNextBGSelfAd();
                this.mInterstitialAd.Show();

                DDInterface.sInstance.log.LogEvent("FB Page Shown");
                DDLog.Log("PageAdShow",5);
            }
            else
            {
                inBonusAction(false);
            }
        }
    }
}
