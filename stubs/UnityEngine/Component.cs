// Stand-in for UnityEngine (Unity engine): Component.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject sNewOwner;

        internal GameObject mGameObject;

        public Component()
        {
            mGameObject = sNewOwner;
        }

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.mTransform; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public bool CompareTag(string aTag)
        {
            return mGameObject.CompareTag(aTag);
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public Component GetComponent(Type aType)
        {
            return mGameObject.GetComponent(aType);
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool aIncludeInactive = false)
        {
            return mGameObject.GetComponentInChildren<T>(aIncludeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(aIncludeInactive);
        }

        public void SendMessage(string aMethodName, SendMessageOptions aOptions)
        {
            mGameObject.SendMessage(aMethodName, null, aOptions);
        }

        public void SendMessage(string aMethodName, object aValue = null, SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            mGameObject.SendMessage(aMethodName, aValue, aOptions);
        }

        public void BroadcastMessage(string aMethodName, SendMessageOptions aOptions)
        {
            mGameObject.BroadcastMessage(aMethodName, null, aOptions);
        }

        public void BroadcastMessage(string aMethodName, object aValue = null, SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            mGameObject.BroadcastMessage(aMethodName, aValue, aOptions);
        }
    }
}
