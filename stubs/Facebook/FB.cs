// Stand-in for Facebook.Unity (Facebook SDK): FB, recording the app activations and app events.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static readonly List<string> sAppEvents = new List<string>();
        public static int sActivations;

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            sActivations++;
        }

        public static void LogAppEvent(string logEvent)
        {
            sAppEvents.Add(logEvent);
        }
    }
}
