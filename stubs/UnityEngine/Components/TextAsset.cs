// Stand-in for UnityEngine (Unity engine): TextAsset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }
    }
}
