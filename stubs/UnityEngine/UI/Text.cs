// Stand-in for UnityEngine.UI (Unity UI): Text.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string mText = string.Empty;

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }
    }
}
