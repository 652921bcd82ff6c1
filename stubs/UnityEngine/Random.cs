// Stand-in for UnityEngine (Unity engine): Random.
namespace UnityEngine
{
    public static class Random
    {
        static int sSeed = System.Environment.TickCount;
        static System.Random sRandom = new System.Random(sSeed);

        public static void InitState(int seed)
        {
            sSeed = seed;
            sRandom = new System.Random(seed);
        }

        public static int seed
        {
            get { return sSeed; }
            set { InitState(value); }
        }

        public static float value { get { return (float)sRandom.NextDouble(); } }

        // min inclusive, max exclusive (min when max <= min)
        public static int Range(int min, int max)
        {
            return max > min ? sRandom.Next(min, max) : min;
        }

        // min and max inclusive
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(sRandom.Next(0, 16777217) / 16777216.0);
        }
    }
}
