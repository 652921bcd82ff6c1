// Stand-in for UnityEngine.Analytics (Unity Analytics): Analytics, recording the custom events.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> sCustomEvents = new List<string>();

        public static bool enabled { get; set; } = true;

        public static void CustomEvent(string customEventName)
        {
            sCustomEvents.Add(customEventName);
        }
    }
}
