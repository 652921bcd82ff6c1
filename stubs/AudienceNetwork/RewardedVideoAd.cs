// Stand-in for AudienceNetwork (Facebook Audience Network): RewardedVideoAd.
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad { get; set; }
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { get; set; }

        GameObject mHandler;
        bool mLoaded;
        bool mDisposed;

        public RewardedVideoAd(string placementId)
        {
        }

        public void Register(GameObject gameObject)
        {
            mHandler = gameObject;
        }

        // RewardedVideoAdDidLoad on the next frame.
        public void LoadAd()
        {
            AdHandler.NextFrame(mHandler, () =>
            {
                if (!mDisposed)
                {
                    mLoaded = true;
                    if (RewardedVideoAdDidLoad != null)
                    {
                        RewardedVideoAdDidLoad();
                    }
                }
            });
        }

        // The video is watched to its end: RewardedVideoAdComplete, then RewardedVideoAdDidClose, on the next frame.
        public bool Show()
        {
            if (!mLoaded || mDisposed)
            {
                return false;
            }
            mLoaded = false;
            AdHandler.NextFrame(mHandler, () =>
            {
                if (!mDisposed && RewardedVideoAdComplete != null)
                {
                    RewardedVideoAdComplete();
                }
                if (!mDisposed && RewardedVideoAdDidClose != null)
                {
                    RewardedVideoAdDidClose();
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
