// Stand-in for UnityEngine (Unity engine): RectTransform (anchors, pivot, size, rect; no layout pass).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 mPivot = new Vector2(0.5f, 0.5f);
        Vector2 mSizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin
        {
            get { return mAnchorMin; }
            set { Vector2 p = anchoredPosition; mAnchorMin = value; anchoredPosition = p; }
        }

        public Vector2 anchorMax
        {
            get { return mAnchorMax; }
            set { Vector2 p = anchoredPosition; mAnchorMax = value; anchoredPosition = p; }
        }

        public Vector2 pivot
        {
            get { return mPivot; }
            set { Vector2 p = anchoredPosition; mPivot = value; anchoredPosition = p; }
        }

        public Vector2 sizeDelta
        {
            get { return mSizeDelta; }
            set { mSizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Scale(mSizeDelta, mPivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                mSizeDelta -= offset;
                anchoredPosition += Scale(offset, Vector2.one - mPivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Scale(mSizeDelta, Vector2.one - mPivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                mSizeDelta += offset;
                anchoredPosition += Scale(offset, mPivot);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = mSizeDelta;
                RectTransform p = parent as RectTransform;
                if (p != null)
                {
                    Rect pr = p.rect;
                    size += Scale(new Vector2(pr.width, pr.height), mAnchorMax - mAnchorMin);
                }
                return new Rect(-mPivot.x * size.x, -mPivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 AnchorReference()
        {
            RectTransform p = parent as RectTransform;
            if (p == null)
            {
                return Vector2.zero;
            }
            Rect pr = p.rect;
            return new Vector2(pr.x + pr.width * (mAnchorMin.x + (mAnchorMax.x - mAnchorMin.x) * mPivot.x),
                pr.y + pr.height * (mAnchorMin.y + (mAnchorMax.y - mAnchorMin.y) * mPivot.y));
        }

        static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        internal void CopyRect(RectTransform aFrom)
        {
            mAnchorMin = aFrom.mAnchorMin;
            mAnchorMax = aFrom.mAnchorMax;
            mPivot = aFrom.mPivot;
            mSizeDelta = aFrom.mSizeDelta;
        }
    }
}
