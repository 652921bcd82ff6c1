// Stand-in for GoogleMobileAds (AdMob SDK): RewardBasedVideoAd.
#pragma warning disable 0067
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        bool mLoaded;

        // OnAdLoaded on the next frame.
        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Later(() =>
            {
                mLoaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        // The video is watched to its end: OnAdRewarded, then OnAdClosed, on the next frame.
        public void Show()
        {
            if (!mLoaded)
            {
                return;
            }
            mLoaded = false;
            Engine.Later(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
