// Stand-in for AudienceNetwork (Facebook Audience Network): AdView, the banner.
using UnityEngine;

namespace AudienceNetwork
{
    public class AdView
    {
        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }
        public FBAdViewBridgeCallback AdViewWillLogImpression { get; set; }
        public FBAdViewBridgeCallback AdViewDidClick { get; set; }

        GameObject mHandler;
        bool mDisposed;

        public AdView(string placementId, AdSize size)
        {
        }

        public void Register(GameObject gameObject)
        {
            mHandler = gameObject;
        }

        // AdViewDidLoad on the next frame.
        public void LoadAd()
        {
            AdHandler.NextFrame(mHandler, () =>
            {
                if (!mDisposed && AdViewDidLoad != null)
                {
                    AdViewDidLoad();
                }
            });
        }

        public bool Show(AdPosition position)
        {
            return !mDisposed;
        }

        public void Dispose()
        {
            mDisposed = true;
        }
    }
}
