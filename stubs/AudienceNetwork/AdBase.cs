// Stand-in for AudienceNetwork (Facebook Audience Network): AdBase, what the banner, interstitial and rewarded video share.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public abstract class AdBase
    {
        GameObject mHandler;
        bool mLoaded;
        bool mDisposed;

        public void Register(GameObject gameObject)
        {
            mHandler = gameObject;
        }

        // The load answers on the next frame.
        public void LoadAd()
        {
            Later(() =>
            {
                mLoaded = true;
                DidLoad();
            });
        }

        public void Dispose()
        {
            mDisposed = true;
        }

        public bool IsValid()
        {
            return mLoaded && !mDisposed;
        }

        protected abstract void DidLoad();

        // A loaded ad is seen to its end: aEnd on the next frame.
        protected void Play(Action aEnd)
        {
            if (IsValid())
            {
                mLoaded = false;
                Later(aEnd);
            }
        }

        // Lost once the ad is disposed or without a live registered object, as the SDK's events would be.
        void Later(Action aAction)
        {
            Engine.Later(() =>
            {
                if (mHandler != null && !mDisposed)
                {
                    aAction();
                }
            });
        }
    }
}
