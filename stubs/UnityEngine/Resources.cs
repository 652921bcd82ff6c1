// Stand-in for UnityEngine (Unity engine): Resources, answering with what the host registered.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Engine.sResources.TryGetValue(path, out asset) ? asset : null;
        }
    }
}
