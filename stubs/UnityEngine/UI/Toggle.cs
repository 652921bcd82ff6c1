// Stand-in for UnityEngine.UI (Unity UI): Toggle.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField] private bool mIsOn = true;

        public bool isOn
        {
            get { return mIsOn; }
            set { mIsOn = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable())
            {
                mIsOn = !mIsOn;
            }
        }
    }
}
