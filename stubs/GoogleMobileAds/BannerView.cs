// Stand-in for GoogleMobileAds (AdMob SDK): BannerView.
#pragma warning disable 0067
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        // The banners loaded and not destroyed, for the host to see.
        public static readonly List<BannerView> sShown = new List<BannerView>();

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Never raised in this stub, while the SDK raises it when loading fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        // OnAdLoaded on the next frame.
        public void LoadAd(AdRequest request)
        {
            if (!sShown.Contains(this))
            {
                sShown.Add(this);
            }
            Engine.Later(() =>
            {
                if (sShown.Contains(this))
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            sShown.Remove(this);
        }
    }
}
