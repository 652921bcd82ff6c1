// Stand-in for UnityEngine (Unity engine): GameObject, SendMessageOptions.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal SceneData mScene;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string aName) : this(aName, Engine.CreationScene(), false)
        {
        }

        public GameObject(string aName, params Type[] aComponents) : this(aName, Engine.CreationScene(), Array.IndexOf(aComponents, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in aComponents)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string aName, SceneData aScene, bool aRect)
        {
            name = aName;
            AddComponentInternal(aRect ? typeof(RectTransform) : typeof(Transform));
            MoveToScene(aScene);
            Engine.sObjects.Add(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
        }

        public Scene scene
        {
            get { return new Scene(sceneData); }
        }

        internal SceneData sceneData
        {
            get { return mTransform.root.gameObject.mScene; }
        }

        internal void MoveToScene(SceneData aScene)
        {
            if (mScene != null)
            {
                mScene.mRoots.Remove(this);
            }
            mScene = aScene;
            if (aScene != null)
            {
                aScene.mRoots.Add(this);
            }
        }

        public void SetActive(bool aValue)
        {
            if (mActiveSelf == aValue)
            {
                return;
            }
            bool was = activeInHierarchy;
            mActiveSelf = aValue;
            bool now = activeInHierarchy;
            if (was && !now)
            {
                Engine.Deactivate(this);
            }
            else if (!was && now)
            {
                Engine.Activate(this);
            }
        }

        public bool CompareTag(string aTag)
        {
            return tag == aTag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type aType)
        {
            foreach (RequireComponent required in aType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null && !required.m_Type0.IsAbstract)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component c = AddComponentInternal(aType);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Engine.AwakeBehaviour(mb);
            }
            return c;
        }

        internal Component AddComponentInternal(Type aType)
        {
            if (mTransform != null && typeof(Transform).IsAssignableFrom(aType))
            {
                if (aType == typeof(RectTransform) && !(mTransform is RectTransform))
                {
                    Transform old = mTransform;
                    RectTransform rect = (RectTransform)Create(aType);
                    rect.Replace(old);
                    mComponents[0] = rect;
                    mTransform = rect;
                    old.mDestroyed = true;
                }
                return mTransform;
            }
            Component c = Create(aType);
            mComponents.Add(c);
            if (c is Transform)
            {
                mTransform = (Transform)c;
            }
            if (c is MonoBehaviour)
            {
                Engine.sBehaviours.Add((MonoBehaviour)c);
            }
            return c;
        }

        Component Create(Type aType)
        {
            GameObject previous = Component.sNewOwner;
            Component.sNewOwner = this;
            try
            {
                Component c = (Component)Activator.CreateInstance(aType, true);
                c.mGameObject = this;
                return c;
            }
            finally
            {
                Component.sNewOwner = previous;
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type aType)
        {
            foreach (Component c in mComponents)
            {
                if (aType.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool aIncludeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(aIncludeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(aIncludeInactive, list);
            return list.ToArray();
        }

        void CollectInChildren<T>(bool aIncludeInactive, List<T> aList)
        {
            if (!aIncludeInactive && !activeInHierarchy)
            {
                return;
            }
            aList.AddRange(GetComponents<T>());
            foreach (Transform child in mTransform.mChildren)
            {
                child.gameObject.CollectInChildren(aIncludeInactive, aList);
            }
        }

        public void SendMessage(string aMethodName, SendMessageOptions aOptions)
        {
            SendMessage(aMethodName, null, aOptions);
        }

        public void SendMessage(string aMethodName, object aValue = null, SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            if (!Send(aMethodName, aValue) && aOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + aMethodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string aMethodName, SendMessageOptions aOptions)
        {
            BroadcastMessage(aMethodName, null, aOptions);
        }

        public void BroadcastMessage(string aMethodName, object aValue = null, SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Transform t in GetComponentsInChildren<Transform>())
            {
                received |= t.gameObject.Send(aMethodName, aValue);
            }
            if (!received && aOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + aMethodName + " has no receiver!");
            }
        }

        bool Send(string aMethodName, object aValue)
        {
            bool received = false;
            if (!activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                object result;
                if (mb != null && !mb.mDestroyed && Engine.Call(mb, aMethodName, aValue, out result))
                {
                    received = true;
                }
            }
            return received;
        }

        public static GameObject Find(string aName)
        {
            string[] path = aName.TrimStart('/').Split('/');
            List<SceneData> scenes = new List<SceneData>(Engine.sScenes);
            if (Engine.sDontDestroyScene != null)
            {
                scenes.Add(Engine.sDontDestroyScene);
            }
            foreach (SceneData s in scenes)
            {
                foreach (GameObject root in s.mRoots.ToArray())
                {
                    foreach (Transform t in root.GetComponentsInChildren<Transform>())
                    {
                        if (MatchesPath(t, path, aName.StartsWith("/")))
                        {
                            return t.gameObject;
                        }
                    }
                }
            }
            return null;
        }

        static bool MatchesPath(Transform aTransform, string[] aPath, bool aFromRoot)
        {
            Transform t = aTransform;
            for (int i = aPath.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != aPath[i])
                {
                    return false;
                }
                t = t.mParent;
            }
            return !aFromRoot || t == null;
        }
    }
}
