/*
 * Shows the Unity Ads placement named "video" through the static Advertisement API; this class
 * only checks whether the SDK is initialized and never initializes it. PageAdShow reports false at
 * once if a show is already marked or the placement is not ready. Otherwise it stores a wrapper
 * around the caller's callback, marks the show and passes HandleShowResult to the SDK as the
 * result callback. The showing mark also clears on its own after 2 seconds of real time.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

namespace RENLAVO
{
    class _DDUnityPageAD : IDDAdPage
    {
        //=========
        // singleton
        //=========

        private static _DDUnityPageAD _sInstance = null;
        private _DDUnityPageAD()
        {
            // nothing to do.
        }

        public static _DDUnityPageAD sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new _DDUnityPageAD();
                }
                return _sInstance;
            }
        }

#pragma warning disable 0414

        private bool mIsShowing = false;
        /// <summary>
        /// Replaced on each accepted show and not cleared afterwards; HandleShowResult calls
        /// whatever it currently holds.
        /// </summary>
        private Action<bool> mBonusAction;

#pragma warning restore 0414

        public bool PageAdIsReady()
        {
            // Ready only when the SDK is initialized and the "video" placement has content.
            return Advertisement.isInitialized && Advertisement.IsReady("video");
        }

        public bool PageAdIsShowing()
        {
            return this.mIsShowing;
        }

        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // skip end.

            if (this.PageAdIsShowing() == true)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            // not ready end.

            if (PageAdIsReady() == false)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            // The wrapper lets a null caller callback pass through HandleShowResult.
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
                // After 2 seconds the flag clears even if no result has arrived, so a second show
                // can be accepted from then on.
                this.mIsShowing = false;
            });

            // show

            ShowOptions options = new ShowOptions();
            // The SDK calls HandleShowResult when the ad ends, and that passes the result to
            // mBonusAction.
            options.resultCallback = HandleShowResult;
            DDAd.sInstance.SkipNextBGSelfAd();
            Advertisement.Show("video", options);

            DDInterface.sInstance.log.LogEvent("Unity Page Shown");
        }

        void HandleShowResult(ShowResult result)
        {
            // Finished, Skipped and Failed all clear the flag and pass true, so the caller cannot
            // tell the outcomes apart.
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
                        this.mBonusAction(true);
                    }
                    break;
                case ShowResult.Failed:
                    mIsShowing = false;
                    if (this.mBonusAction != null)
                    {
                        this.mBonusAction(true);
                    }
                    break;
            }
        }
    }
}
