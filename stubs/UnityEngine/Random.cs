// Stand-in for UnityEngine (Unity engine): Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRandom = new System.Random();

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
