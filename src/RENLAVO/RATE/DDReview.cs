/*
 * Rating prompts: one defers to DDInterface's rate object, and the other asks in a yes/no box and
 * opens the Android app URL on yes.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDReview
    {
        public static void Review评论评星()
        {
            DDInterface.sInstance.rate.Rate();
        }

        public static void myReviewByEmailOrStore()
        {
            string message = "Do you like this game? Would you rate it on the Google Play Store?";
            DDMsg.confirmBox(message, "Rate", (bool aYes) =>
            {
                if (aYes)
                {
                    // Runs before the URL sends the app to the background.
                    DDAd.sInstance.SkipNextBGSelfAd();
                    Application.OpenURL(DDShare.GetAndroidAppUrl());
                }
            }, "YES", "NO");
        }
    }
}
