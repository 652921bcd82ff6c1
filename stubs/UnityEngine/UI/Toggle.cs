// Stand-in for UnityEngine.UI (Unity UI): Toggle.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Ignores the pressed button, unlike Unity's left-click-only check.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn { get; set; } = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable())
            {
                isOn = !isOn;
            }
        }
    }
}
