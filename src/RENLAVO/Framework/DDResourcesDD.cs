/*
 * Forwards a path to Resources.Load, which gives null for a missing asset.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDResourcesDD
    {
        public static Object Load(string aPath)
        {
            return Resources.Load(aPath);
        }
    }
}
