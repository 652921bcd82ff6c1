// Stand-in for UnityEngine.UI (Unity UI): Image.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite mSprite;
        [SerializeField] private float mFillAmount = 1f;

        public Sprite sprite
        {
            get { return mSprite; }
            set { mSprite = value; }
        }

        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (mSprite != null && rt != null)
            {
                rt.sizeDelta = mSprite.rect.size;
            }
        }
    }
}
