// Stand-in for UnityEngine (Unity engine): Resources, answering with what the host registered.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return EngineHost.GetResource(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return EngineHost.GetResource(path) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = EngineHost.GetResource(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
