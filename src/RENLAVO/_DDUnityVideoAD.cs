/*
 * Shows the Unity Ads placement named "rewardedVideo" and tells the caller whether the viewer
 * watched to the end. RewardAdShow reports false at once when a show is already marked or the
 * placement is not ready. Otherwise it stores a wrapper for the caller's callback, marks the show
 * and hands HandleShowResult to the SDK, which later passes the outcome to that wrapper. The
 * showing mark is also cleared after 2 seconds of real time, whether or not a result has arrived.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

namespace RENLAVO
{
    class _DDUnityVideoAD : IDDAdReward
    {
        //=========
        // singleton
        //=========

        #pragma warning disable 0414

        private static _DDUnityVideoAD _sInstance = null;
        private _DDUnityVideoAD()
        {
            // nothing to do.
        }

        public static _DDUnityVideoAD sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new _DDUnityVideoAD();
                }
                return _sInstance;
            }
        }

        private bool mIsShowing = false;
        /// <summary>
        /// Set on each accepted show and never cleared, so each result goes to the callback from
        /// the most recent show.
        /// </summary>
        private Action<bool> mBonusAction;

        #pragma warning restore 0414

        public bool RewardAdIsReady()
        {
            // Needs the SDK initialized and the "rewardedVideo" placement loaded; the SDK is not
            // initialized here.
            return Advertisement.isInitialized && Advertisement.IsReady("rewardedVideo");
        }

        public bool RewardAdIsShowing()
        {
            return this.mIsShowing;
        }

        public void RewardAdShow(Action<bool> aBonusAction = null)
        {                        
            // skip end.

            if (this.RewardAdIsShowing() == true)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            // not ready end.

            if (this.RewardAdIsReady() == false)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            // The wrapper lets a null aBonusAction pass safely through HandleShowResult.
            this.mBonusAction = (bool aSuccess) =>
            {
                if (aBonusAction != null)
                {
                    aBonusAction(aSuccess);
                }
            };

            // mark the flag.

            this.mIsShowing = true;

            // reset after some time

            DDRealTimeDelayCall.sInstance.DelayCall(2.0f, () =>
            {
                // The flag is reset after 2 seconds of real time even if no result has arrived, so
                // a second request after that is not refused.
                this.mIsShowing = false;
            });

            // show

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            DDAd.sInstance.SkipNextBGSelfAd();
            Advertisement.Show("rewardedVideo", options);

            DDInterface.sInstance.log.LogEvent("Unity Video Shown");
        }

        void HandleShowResult(ShowResult result)
        {
            // Only Finished gives a reward (true); Skipped and Failed pass false.
            switch (result)
            {
                case ShowResult.Finished:
                    mIsShowing = false;
                    if (this.mBonusAction != null)
                    {
                        this.mBonusAction(true);
                    }
                    break;
                case ShowResult.Skipped:
                    mIsShowing = false;
                    if (this.mBonusAction != null)
                    {
                        this.mBonusAction(false);
                    }
                    break;
                case ShowResult.Failed:
                    // A failed show also puts up a message box before the caller is told false.
                    DDMsg.msgBox("Unity Ad Not Ready");
                    mIsShowing = false;
                    if (this.mBonusAction != null)
                    {
                        this.mBonusAction(false);
                    }
                    break;
            }
        }
    }
}
