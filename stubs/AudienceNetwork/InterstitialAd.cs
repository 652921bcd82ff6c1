// Stand-in for AudienceNetwork (Facebook Audience Network): InterstitialAd.
namespace AudienceNetwork
{
    /// <summary>
    /// Show displays nothing and closes next frame; the SDK waits for the user.
    /// </summary>
    public class InterstitialAd : AdBase
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId)
        {
        }

        protected override void DidLoad()
        {
            InterstitialAdDidLoad?.Invoke();
        }

        public void Show()
        {
            Play(() => InterstitialAdDidClose?.Invoke());
        }
    }
}
