// Stand-in for UnityEngine (Unity engine): Screen and Resolution, sized by the host.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;

        public static Resolution currentResolution
        {
            // The refresh rate is always 60 here; Unity reports the display's.
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }
    }
}
