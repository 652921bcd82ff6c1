// Stand-in for UnityEngine (Unity engine): Time, advanced by the host one frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double sTime;
        internal static double sUnscaledTime;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)sUnscaledTime; }
        }

        public static float smoothDeltaTime
        {
            // No smoothing here, unlike Unity, which smooths deltaTime over recent frames.
            get { return deltaTime; }
        }

        public static int renderedFrameCount
        {
            get { return frameCount; }
        }

        internal static void Advance(float aSeconds)
        {
            unscaledDeltaTime = aSeconds;
            deltaTime = aSeconds * timeScale;
            sUnscaledTime += aSeconds;
            sTime += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            sTime = 0;
            sUnscaledTime = 0;
            timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
