// Stand-in for UnityEngine.UI (Unity UI): ScrollRect.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Elastic,
        }

        [NonSerialized] private Vector2 mVelocity;
        [NonSerialized] private bool mDragging;

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public Vector2 velocity { get { return mVelocity; } }

        private RectTransform viewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        // Content and view edges on x, in the view's space (the content is a child of the view).
        private float ContentMinX()
        {
            return content.localPosition.x + content.rect.xMin * content.localScale.x;
        }

        private float HiddenWidth()
        {
            return content.rect.width * content.localScale.x - viewRect.rect.width;
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                float hidden = HiddenWidth();
                float offset = viewRect.rect.xMin - ContentMinX();
                if (hidden <= 0f)
                {
                    return offset > 0f ? 1f : 0f;
                }
                return offset / hidden;
            }
            set
            {
                float target = viewRect.rect.xMin - value * HiddenWidth();
                Vector3 pos = content.localPosition;
                pos.x += target - ContentMinX();
                content.localPosition = pos;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mDragging = true;
            mVelocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 delta = new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            content.localPosition += new Vector3(delta.x, delta.y, 0f);
            if (Time.unscaledDeltaTime > 0f)
            {
                mVelocity = delta / Time.unscaledDeltaTime;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            mDragging = false;
        }

        /// <summary>
        /// The content glides whatever inertia is set to and is never pulled back inside the view,
        /// where Unity's ScrollRect honours inertia and elasticity; the scrollbars are not moved
        /// either.
        /// </summary>
        void LateUpdate()
        {
            if (mDragging || content == null || mVelocity == Vector2.zero)
            {
                return;
            }
            float dt = Time.unscaledDeltaTime;
            mVelocity *= Mathf.Pow(decelerationRate, dt);
            if (mVelocity.magnitude < 1f)
            {
                mVelocity = Vector2.zero;
            }
            content.localPosition += new Vector3(mVelocity.x * dt, mVelocity.y * dt, 0f);
        }
    }
}
