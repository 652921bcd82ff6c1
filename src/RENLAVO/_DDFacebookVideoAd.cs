/*
 * Wraps one Audience Network rewarded video that begins loading when the singleton is built and is
 * rebuilt after each close or load failure. RewardAdShow checks the loaded and showing flags,
 * stores the caller's callback and shows the video. The close callback reports whether the SDK
 * signalled completion, and a load failure before a load reports false. _Reload disposes the ad
 * and its handler, resets all state, and creates and loads a new video, so each ad object serves
 * at most one show.
 */
using UnityEngine;
using System;
using AudienceNetwork;

namespace RENLAVO
{
    class _DDFacebookVideoAd : IDDAdReward
    {
        //=========
        // singleton
        //=========

        private static _DDFacebookVideoAd _sInstance = null;

        public static _DDFacebookVideoAd sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new _DDFacebookVideoAd();
                }

                return _sInstance;
            }
        }

        private AudienceNetwork.RewardedVideoAd mVideoAd;
        private GameObject mVideoHandler;

        /// <summary>
        /// Set by the load callback and cleared only in _Reload; RewardAdShow reports false while
        /// it is false.
        /// </summary>
        private bool mIsLoaded = false;
        private bool mIsShowing = false;
        /// <summary>
        /// Becomes true only when the SDK reports the video complete; the close callback passes it
        /// to the caller.
        /// </summary>
        private bool mIsComplete = false;
        /// <summary>
        /// Pending caller callback, called once on close or load error and then set to null.
        /// </summary>
        private Action<bool> mBonusAction;

#pragma warning disable 0414

        private _DDFacebookVideoAd()
        {
            _DDFacebookConfigAd.Configure();
            this._CreateVideoAd();
        }

#pragma warning restore 0414

        private void _CreateVideoAd()
        {
            // When ads are off, mVideoAd stays null, so RewardAdShow reaches its else branch and
            // reports false.
            if (DDAd.IsNoAd())
            {
                return;
            }

            string placmentID = DDGlobalData.ANDROID_FACEBOOK_VIDEO_KEY;

            DDLog.Log("fb video placement", placmentID);

            this.mVideoAd = new AudienceNetwork.RewardedVideoAd(placmentID);

            this.mVideoHandler = new GameObject("RewardedVideoAd_AdHandler");
            GameObject.DontDestroyOnLoad(mVideoHandler);
            mVideoAd.Register(mVideoHandler);

            mVideoAd.RewardedVideoAdDidLoad = () =>
            {
                DDLog.Log("fb video mIsLoaded = true");
                this.mIsLoaded = true;
            };

            mVideoAd.RewardedVideoAdDidFailWithError = (error) =>
            {
                DDLog.Log("video IS Loaded?", mIsLoaded);
                // An error after a successful load returns here and triggers neither a callback
                // nor a reload.
                if (true == mIsLoaded) return;

                DDLog.Log("fb reward ad error", error);

                if (null != mBonusAction)
                {
                    mBonusAction(false);
                    mBonusAction = null;
                }

                // Retries the whole create-and-load cycle after 31 seconds.
                DDDelay.DelayCall(31.0f, () =>
                {
                    this._Reload();
                });

            };

            mVideoAd.RewardedVideoAdWillLogImpression = () =>
            {
                DDInterface.sInstance.log.LogEvent("FB Reward Shown");
            };

            mVideoAd.RewardedVideoAdComplete = () =>
            {
                DDInterface.sInstance.log.LogEvent("FB Reward Complete");
                mIsComplete = true;
            };

            mVideoAd.RewardedVideoAdDidClose = () =>
            {
                if (null != mBonusAction)
                {
                    // Example: the video is watched to the end, so Complete fires, mIsComplete is
                    // true and the caller gets true; closing early gives false.
                    mBonusAction(mIsComplete);
                    mBonusAction = null;
                }

                // The reload waits 1 second after close before it disposes the ad and replaces it.
                DDDelay.DelayCall(1.0f, () =>
                {                    
                    this._Reload();
                });
            };

            this.mVideoAd.LoadAd();
        }

        private void _DestroyVideoAd()
        {
            if (this.mVideoAd != null)
            {
                try
                {
                    this.mVideoAd.Dispose();
                }
                catch (System.Exception e) { }

                this.mVideoAd = null;
            }

            if (this.mVideoHandler)
            {
                GameObject.Destroy(this.mVideoHandler);
                this.mVideoHandler = null;
            }
        }

        private void _Reload()
        {
            this._DestroyVideoAd();
            this.mIsLoaded = false;
            this.mIsShowing = false;
            this.mIsComplete = false;
            // A callback still stored when a reload runs is discarded without being called.
            this.mBonusAction = null;

            this._CreateVideoAd();
        }

        public bool RewardAdIsReady()
        {
            return this.mIsLoaded;
        }

        public bool RewardAdIsShowing()
        {
            return this.mIsShowing;
        }

        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            // Wrapping lets a null aBonusAction pass through every path below.
            Action<bool> inBonusAction = (_aIsComplete) =>
            {
                if (aBonusAction != null)
                {
                    aBonusAction(_aIsComplete);
                }
            };

            // Not loaded or already showing both end with an immediate false.
            if (this.RewardAdIsReady() == false)
            {
                inBonusAction(false);
                return;
            }

            if (this.RewardAdIsShowing() == true)
            {
                inBonusAction(false);
                return;
            }

            if (this.mVideoAd != null)
            {
                // mIsShowing stays true until _Reload, which blocks overlapping shows.
                this.mIsShowing = true;
                this.mBonusAction = inBonusAction;
                DDAd.sInstance.SkipNextBGSelfAd();
                this.mVideoAd.Show();

                DDInterface.sInstance.log.LogEvent("FB Video Shown");
            }
            else
            {
                inBonusAction(false);
            }
        }
    }
}
