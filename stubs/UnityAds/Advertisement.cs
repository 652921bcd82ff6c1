// Stand-in for UnityEngine.Advertisements (Unity Ads): Advertisement, never initialized here.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized
        {
            get { return false; }
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        // Not initialized, nothing can show: the result is Failed.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
