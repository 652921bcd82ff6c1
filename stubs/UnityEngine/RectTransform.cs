// Stand-in for UnityEngine (Unity engine): RectTransform (anchors, pivot, size, rect; no layout pass).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 mPivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin
        {
            get { return mAnchorMin; }
            set { KeepAnchoredPosition(ref mAnchorMin, value); }
        }

        public Vector2 anchorMax
        {
            get { return mAnchorMax; }
            set { KeepAnchoredPosition(ref mAnchorMax, value); }
        }

        public Vector2 pivot
        {
            get { return mPivot; }
            set { KeepAnchoredPosition(ref mPivot, value); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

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
            get { return anchoredPosition - Scale(sizeDelta, mPivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Scale(offset, Vector2.one - mPivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Scale(sizeDelta, Vector2.one - mPivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Scale(offset, mPivot);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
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

        // Anchors and pivot are set as in Unity: the object keeps its anchoredPosition.
        void KeepAnchoredPosition(ref Vector2 aField, Vector2 aValue)
        {
            Vector2 position = anchoredPosition;
            aField = aValue;
            anchoredPosition = position;
        }

        static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        /// <summary>
        /// Not in Unity: copies anchors, pivot and sizeDelta but keeps localPosition, so
        /// anchoredPosition may change.
        /// </summary>
        internal void CopyRect(RectTransform aFrom)
        {
            mAnchorMin = aFrom.mAnchorMin;
            mAnchorMax = aFrom.mAnchorMax;
            mPivot = aFrom.mPivot;
            sizeDelta = aFrom.sizeDelta;
        }
    }
}
