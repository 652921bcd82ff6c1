// Stand-in for AudienceNetwork (Facebook Audience Network): InterstitialAd.
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose { get; set; }

        GameObject mHandler;
        bool mLoaded;
        bool mDisposed;

        public InterstitialAd(string placementId)
        {
        }

        public void Register(GameObject gameObject)
        {
            mHandler = gameObject;
        }

        // InterstitialAdDidLoad on the next frame.
        public void LoadAd()
        {
            AdHandler.NextFrame(mHandler, () =>
            {
                if (!mDisposed)
                {
                    mLoaded = true;
                    if (InterstitialAdDidLoad != null)
                    {
                        InterstitialAdDidLoad();
                    }
                }
            });
        }

        public bool IsValid()
        {
            return mLoaded && !mDisposed;
        }

        // The ad is seen and closed: InterstitialAdDidClose on the next frame.
        public bool Show()
        {
            if (!IsValid())
            {
                return false;
            }
            mLoaded = false;
            AdHandler.NextFrame(mHandler, () =>
            {
                if (!mDisposed && InterstitialAdDidClose != null)
                {
                    InterstitialAdDidClose();
                }
            });
            return true;
        }

        public void Dispose()
        {
            mDisposed = true;
        }
    }
}
