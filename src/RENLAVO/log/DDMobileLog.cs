/*
 * Sends each event name to Facebook app events and to Unity Analytics, skipping either one when it
 * is not initialized or not enabled.
 */
using Facebook.Unity;
using UnityEngine.Analytics;

namespace RENLAVO
{
    internal class DDMobileLog : IDDLOG
    {
        public void LogEvent(string eventName)
        {
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(eventName);
            }
            if (Analytics.enabled)
            {
                Analytics.CustomEvent(eventName);
            }
        }
    }
}
