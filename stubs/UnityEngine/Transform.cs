// Stand-in for UnityEngine (Unity engine): Transform (hierarchy and position/rotation/scale composed through parents).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 aPoint)
        {
            Vector3 p = localRotation * Vector3.Scale(localScale, aPoint) + localPosition;
            return mParent == null ? p : mParent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 aPoint)
        {
            Vector3 p = mParent == null ? aPoint : mParent.InverseTransformPoint(aPoint);
            return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);
        }

        /// <summary>
        /// Read-only here, where Unity's parent also has a setter.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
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
                localScale = aParent == null ? worldScale : Divide(worldScale, aParent.lossyScale);
            }
            // Only activation changes follow a reparent; Unity also sends
            // OnTransformParentChanged, which is never sent here.
            if (gameObject.activeInHierarchy != wasActive)
            {
                Engine.Activate(gameObject, !wasActive);
            }
        }

        public Transform Find(string aPath)
        {
            Transform t = this;
            foreach (string part in aPath.Split('/'))
            {
                t = t.mChildren.Find(child => child.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
                mParent.mChildren.Add(this);
            }
            else
            {
                gameObject.MoveToScene(gameObject.mScene);
            }
        }

        internal void CopyLocal(Transform aFrom)
        {
            localPosition = aFrom.localPosition;
            localRotation = aFrom.localRotation;
            localScale = aFrom.localScale;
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
