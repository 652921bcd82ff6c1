// Stand-in for UnityEngine.UI (Unity UI): Button.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// No setter here, unlike Unity UI.
        /// </summary>
        public UnityEvent onClick { get; } = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable())
            {
                onClick.Invoke();
            }
        }
    }
}
