// Stand-in for GoogleMobileAds (AdMob SDK): InterstitialAd.
#pragma warning disable 0067
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// This and OnAdLeavingApplication are never raised here, whereas the SDK raises them on a
        /// failed load or a click.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdClosed;

        bool mLoaded;
        bool mDestroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        // OnAdLoaded on the next frame.
        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (!mDestroyed)
                {
                    mLoaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        // The ad is seen and closed: OnAdClosed on the next frame.
        public void Show()
        {
            if (!mLoaded || mDestroyed)
            {
                return;
            }
            mLoaded = false;
            Engine.Later(() =>
            {
                if (!mDestroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            mDestroyed = true;
        }
    }
}
