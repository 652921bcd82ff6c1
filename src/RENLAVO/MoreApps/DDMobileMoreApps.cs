/*
 * Asks the user in a confirm dialog whether to visit the developer's games on the Google Play
 * Store. On YES it tells the ad layer to skip its next background self ad and then opens the
 * developer page, choosing the page by publisher type. The event is logged as soon as the dialog
 * is shown, whatever the answer.
 */
using UnityEngine;
using UnityEngine.Analytics;

using System;

namespace RENLAVO
{
    internal class DDMobileMoreapps : IDDMoreApps
    {
        public void Open()
        {
            Action<bool> onActionClick = yes =>
            {
                if (yes)
                {
                    DDAd.sInstance.SkipNextBGSelfAd();
                    if (DDGlobalData.PUBLISHER_TYPE == DDGlobalData.enumPUBLISHER_TYPE.DD0)
                    {
                        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
                    }
                    else
                    {
                        Application.OpenURL("http://play.google.com/store/apps/developer?id=ExamplePublisher");
                    }
                }
            };

            string message = "Would you like to visit all of our games on the Google Play Store?";

            DDMsg.confirmBox(message, "Advertisement", onActionClick, "YES", "NO");
            RENLAVO.DDInterface.sInstance.log.LogEvent("moreapps btn");
        }
    }
}
