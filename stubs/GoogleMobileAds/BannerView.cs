// Stand-in for GoogleMobileAds (AdMob SDK): BannerView.
#pragma warning disable 0067
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        // The banners loaded and not destroyed, for the host to see.
        public static readonly List<BannerView> sShown = new List<BannerView>();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (!sShown.Contains(this))
            {
                sShown.Add(this);
            }
        }

        public void Destroy()
        {
            sShown.Remove(this);
        }
    }
}
