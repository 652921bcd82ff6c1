// Stand-in for UnityEngine.UI (Unity UI): Button.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent mOnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return mOnClick; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable())
            {
                mOnClick.Invoke();
            }
        }
    }
}
