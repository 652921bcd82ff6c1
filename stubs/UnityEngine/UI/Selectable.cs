// Stand-in for UnityEngine.UI (Unity UI): Selectable, Scrollbar.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool mInteractable = true;

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }

        // The target graphic: the Image on the same object.
        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        protected bool IsClickable()
        {
            return isActiveAndEnabled && mInteractable;
        }
    }

    public class Scrollbar : Selectable
    {
    }
}
