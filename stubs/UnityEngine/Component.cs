// Stand-in for UnityEngine (Unity engine): Component.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public Component GetComponent(Type aType)
        {
            return mGameObject.GetComponent(aType);
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(aIncludeInactive);
        }
    }
}
