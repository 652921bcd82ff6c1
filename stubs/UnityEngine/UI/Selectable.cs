// Stand-in for UnityEngine.UI (Unity UI): Selectable, Scrollbar.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        // The target graphic: the Image on the same object.
        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        protected bool IsClickable()
        {
            return isActiveAndEnabled && interactable;
        }
    }

    public class Scrollbar : Selectable
    {
    }
}
