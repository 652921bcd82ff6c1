// Stand-in for UnityEngine.UI (Unity UI): Image.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private float mFillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite != null && rt != null)
            {
                // Unity also sets anchorMax to anchorMin and divides by pixels per unit; this stub
                // only copies the sprite rect's size.
                rt.sizeDelta = sprite.rect.size;
            }
        }
    }
}
