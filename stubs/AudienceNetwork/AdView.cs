// Stand-in for AudienceNetwork (Facebook Audience Network): AdView, the banner.
namespace AudienceNetwork
{
    /// <summary>
    /// Show here displays nothing; in the SDK it shows the banner.
    /// </summary>
    public class AdView : AdBase
    {
        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }
        public FBAdViewBridgeCallback AdViewWillLogImpression { get; set; }
        public FBAdViewBridgeCallback AdViewDidClick { get; set; }

        public AdView(string placementId, AdSize size)
        {
        }

        protected override void DidLoad()
        {
            AdViewDidLoad?.Invoke();
        }

        public void Show(AdPosition position)
        {
        }
    }
}
