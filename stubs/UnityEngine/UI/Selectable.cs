// Stand-in for UnityEngine.UI (Unity UI): Selectable, Scrollbar.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool mInteractable = true;
        [SerializeField] private Graphic mTargetGraphic;

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }

        public Graphic targetGraphic
        {
            get { return mTargetGraphic; }
            set { mTargetGraphic = value; }
        }

        public Image image
        {
            get { return mTargetGraphic != null ? mTargetGraphic as Image : GetComponent<Image>(); }
        }

        protected bool IsClickable()
        {
            return gameObject.activeInHierarchy && enabled && mInteractable;
        }
    }

    public class Scrollbar : Selectable
    {
    }
}
