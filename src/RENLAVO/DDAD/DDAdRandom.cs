/*
 * Random integers in [aMin, aMax) from one shared System.Random.
 */
namespace RENLAVO
{
    public static class DDAdRandom
    {
        static System.Random sRandom = new System.Random();

        public static int Range(int aMin, int aMax)
        {
            return sRandom.Next(aMin, aMax);
        }
    }
}
