// Stand-in for UnityEngine.UI (Unity UI): CanvasScaler.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] private Vector2 mReferenceResolution = new Vector2(800, 600);
        [SerializeField] private float mMatchWidthOrHeight;

        public Vector2 referenceResolution
        {
            get { return mReferenceResolution; }
            set { mReferenceResolution = value; }
        }

        public float matchWidthOrHeight
        {
            get { return mMatchWidthOrHeight; }
            set { mMatchWidthOrHeight = value; }
        }
    }
}
