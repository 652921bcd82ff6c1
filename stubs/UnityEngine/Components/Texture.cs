// Stand-in for UnityEngine (Unity engine): Texture2D (no pixels, only the size).
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int aWidth, int aHeight)
        {
            width = aWidth;
            height = aHeight;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        // Reads the size from a PNG or JPEG header; false (size unchanged) for anything else.
        public bool LoadImage(byte[] aData)
        {
            if (aData == null)
            {
                return false;
            }
            if (aData.Length >= 24 && aData[0] == 0x89 && aData[1] == 'P' && aData[2] == 'N' && aData[3] == 'G')
            {
                width = BigEndian(aData, 16, 4);
                height = BigEndian(aData, 20, 4);
                return true;
            }
            if (aData.Length >= 4 && aData[0] == 0xFF && aData[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < aData.Length && aData[i] == 0xFF)
                {
                    int marker = aData[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(aData, i + 5, 2);
                        width = BigEndian(aData, i + 7, 2);
                        return true;
                    }
                    i += 2 + BigEndian(aData, i + 2, 2);
                }
            }
            return false;
        }

        private static int BigEndian(byte[] aData, int aStart, int aCount)
        {
            int value = 0;
            for (int i = 0; i < aCount; i++)
            {
                value = (value << 8) | aData[aStart + i];
            }
            return value;
        }
    }
}
