// Stand-in for UnityEngine (Unity engine): Transform (hierarchy and position/rotation/scale composed through parents).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition = Vector3.zero;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { mLocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        public Vector3 TransformPoint(Vector3 aPoint)
        {
            Vector3 p = mLocalRotation * Vector3.Scale(mLocalScale, aPoint) + mLocalPosition;
            return mParent == null ? p : mParent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 aPoint)
        {
            Vector3 p = mParent == null ? aPoint : mParent.InverseTransformPoint(aPoint);
            return Divide(Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition), mLocalScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Transform GetChild(int aIndex)
        {
            return mChildren[aIndex];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < mChildren.Count; i++)
            {
                yield return mChildren[i];
            }
        }

        public void SetParent(Transform aParent)
        {
            SetParent(aParent, true);
        }

        public void SetParent(Transform aParent, bool aWorldPositionStays)
        {
            if (aParent == mParent)
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SceneData scene = gameObject.sceneData;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            else
            {
                gameObject.MoveToScene(null);
            }
            mParent = aParent;
            if (aParent != null)
            {
                aParent.mChildren.Add(this);
            }
            else
            {
                gameObject.MoveToScene(scene);
            }
            if (aWorldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                mLocalScale = aParent == null ? worldScale : Divide(worldScale, aParent.lossyScale);
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive)
            {
                Engine.Deactivate(gameObject);
            }
            else if (!wasActive && isActive)
            {
                Engine.Activate(gameObject);
            }
        }

        public Transform Find(string aPath)
        {
            Transform t = this;
            foreach (string part in aPath.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.mChildren)
                {
                    if (child.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = mParent != null ? mParent.mChildren : null;
            if (siblings != null)
            {
                siblings.Remove(this);
                siblings.Add(this);
            }
            else if (gameObject.mScene != null)
            {
                gameObject.MoveToScene(gameObject.mScene);
            }
        }

        internal void CopyLocal(Transform aFrom)
        {
            mLocalPosition = aFrom.mLocalPosition;
            mLocalRotation = aFrom.mLocalRotation;
            mLocalScale = aFrom.mLocalScale;
            RectTransform from = aFrom as RectTransform;
            RectTransform to = this as RectTransform;
            if (from != null && to != null)
            {
                to.CopyRect(from);
            }
        }

        internal void Replace(Transform aOld)
        {
            CopyLocal(aOld);
            mParent = aOld.mParent;
            if (mParent != null)
            {
                mParent.mChildren[mParent.mChildren.IndexOf(aOld)] = this;
            }
            mChildren = aOld.mChildren;
            foreach (Transform child in mChildren)
            {
                child.mParent = this;
            }
        }
    }
}
