/*
 * Builds paths under Application.persistentDataPath and writes whole byte arrays there, replacing
 * any existing file.
 */
using System.IO;
using UnityEngine;

namespace RENLAVO
{
    public static class DDFile
    {
        public static string getWritablePath(string aFile)
        {
            return Path.Combine(Application.persistentDataPath, aFile);
        }

        public static void writeToSavePath(string aFile, byte[] aBytes)
        {
            File.WriteAllBytes(getWritablePath(aFile), aBytes);
        }
    }
}
