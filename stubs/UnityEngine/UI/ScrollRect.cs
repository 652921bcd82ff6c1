// Stand-in for UnityEngine.UI (Unity UI): ScrollRect.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        [SerializeField] private RectTransform mContent;
        [SerializeField] private RectTransform mViewport;
        [SerializeField] private bool mHorizontal = true;
        [SerializeField] private bool mVertical = true;
        [SerializeField] private MovementType mMovementType = MovementType.Elastic;
        [SerializeField] private float mElasticity = 0.1f;
        [SerializeField] private bool mInertia = true;
        [SerializeField] private float mDecelerationRate = 0.135f;
        [SerializeField] private Scrollbar mHorizontalScrollbar;
        [SerializeField] private Scrollbar mVerticalScrollbar;
        [NonSerialized] private Vector2 mVelocity;
        [NonSerialized] private bool mDragging;

        public RectTransform content { get { return mContent; } set { mContent = value; } }
        public RectTransform viewport { get { return mViewport; } set { mViewport = value; } }
        public bool horizontal { get { return mHorizontal; } set { mHorizontal = value; } }
        public bool vertical { get { return mVertical; } set { mVertical = value; } }
        public MovementType movementType { get { return mMovementType; } set { mMovementType = value; } }
        public float elasticity { get { return mElasticity; } set { mElasticity = value; } }
        public bool inertia { get { return mInertia; } set { mInertia = value; } }
        public float decelerationRate { get { return mDecelerationRate; } set { mDecelerationRate = value; } }
        public Scrollbar horizontalScrollbar { get { return mHorizontalScrollbar; } set { mHorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return mVerticalScrollbar; } set { mVerticalScrollbar = value; } }
        public Vector2 velocity { get { return mVelocity; } }

        private RectTransform viewRect
        {
            get { return mViewport != null ? mViewport : transform as RectTransform; }
        }

        // Content and view edges on x, in the view's space (the content is a child of the view).
        private float ContentMinX()
        {
            return mContent.localPosition.x + mContent.rect.xMin * mContent.localScale.x;
        }

        private float HiddenWidth()
        {
            return mContent.rect.width * mContent.localScale.x - viewRect.rect.width;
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
                Vector3 pos = mContent.localPosition;
                pos.x += target - ContentMinX();
                mContent.localPosition = pos;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mDragging = true;
            mVelocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 delta = eventData.delta;
            delta.x = mHorizontal ? delta.x : 0f;
            delta.y = mVertical ? delta.y : 0f;
            mContent.localPosition += new Vector3(delta.x, delta.y, 0f);
            if (Time.unscaledDeltaTime > 0f)
            {
                mVelocity = delta / Time.unscaledDeltaTime;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            mDragging = false;
        }

        void LateUpdate()
        {
            if (mDragging || mContent == null || mVelocity == Vector2.zero)
            {
                return;
            }
            if (!mInertia)
            {
                mVelocity = Vector2.zero;
                return;
            }
            float dt = Time.unscaledDeltaTime;
            mVelocity *= Mathf.Pow(mDecelerationRate, dt);
            if (mVelocity.magnitude < 1f)
            {
                mVelocity = Vector2.zero;
            }
            mContent.localPosition += new Vector3(mVelocity.x * dt, mVelocity.y * dt, 0f);
        }
    }
}
