// Stand-in for UnityEngine (Unity engine): TextAsset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] private string mText;

        public TextAsset(string aText)
        {
            mText = aText ?? string.Empty;
        }

        public string text
        {
            get { return mText; }
        }
    }
}
