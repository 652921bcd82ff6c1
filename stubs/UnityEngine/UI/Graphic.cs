// Stand-in for UnityEngine.UI (Unity UI): Graphic, MaskableGraphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color mColor = Color.white;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
