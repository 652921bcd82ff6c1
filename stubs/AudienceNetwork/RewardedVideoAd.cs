// Stand-in for AudienceNetwork (Facebook Audience Network): RewardedVideoAd.
namespace AudienceNetwork
{
    /// <summary>
    /// Show plays no video but reports completion, then close, a frame later, unlike the SDK.
    /// </summary>
    public class RewardedVideoAd : AdBase
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad { get; set; }
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { get; set; }

        public RewardedVideoAd(string placementId)
        {
        }

        protected override void DidLoad()
        {
            RewardedVideoAdDidLoad?.Invoke();
        }

        public void Show()
        {
            Play(() =>
            {
                RewardedVideoAdComplete?.Invoke();
                RewardedVideoAdDidClose?.Invoke();
            });
        }
    }
}
