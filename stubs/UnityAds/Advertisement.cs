// Stand-in for UnityEngine.Advertisements (Unity Ads) as the engine's built-in ads service, enabled in the project's services
// settings: initialized once the game starts (its first frame) with the placements "video" and "rewardedVideo"; a placement is
// ready a frame after it has loaded (at start-up and again after each show); Show answers Finished on the next frame.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // The frame from which each placement is ready; a placement being shown has none.
        static Dictionary<string, int> sReadyFrame = new Dictionary<string, int> { { "video", 2 }, { "rewardedVideo", 2 } };

        public static bool isInitialized
        {
            get { return Time.frameCount > 0; }
        }

        public static bool IsReady(string placementId)
        {
            int frame;
            return isInitialized && sReadyFrame.TryGetValue(placementId, out frame) && Time.frameCount >= frame;
        }

        // A ready placement is watched to its end (Finished) and loads again; any other answers Failed.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            if (ready)
            {
                sReadyFrame.Remove(placementId);
            }
            Engine.Later(() =>
            {
                if (ready)
                {
                    sReadyFrame[placementId] = Time.frameCount + 1;
                }
                showOptions.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
            });
        }
    }
}
