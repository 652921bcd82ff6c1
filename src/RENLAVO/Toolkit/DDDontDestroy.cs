/*
 * Creates an empty named GameObject that survives scene loads.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDDontDestroy
    {
        public static GameObject NewDontDestroyGO(string aName)
        {
            GameObject go = new GameObject(aName);
            Object.DontDestroyOnLoad(go);
            return go;
        }
    }
}
