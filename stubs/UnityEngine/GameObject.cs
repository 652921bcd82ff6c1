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
            mComponents.Add(New(aRect ? typeof(RectTransform) : typeof(Transform)));
            MoveToScene(aScene);
            Engine.sObjects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)mComponents[0]; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
        }

        public Scene scene
        {
            get { return new Scene(sceneData); }
        }

        internal SceneData sceneData
        {
            get { return transform.root.gameObject.mScene; }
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
            bool was = activeInHierarchy;
            mActiveSelf = aValue;
            if (activeInHierarchy != was)
            {
                Engine.Activate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type aType)
        {
            foreach (RequireComponent required in aType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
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
            if (typeof(Transform).IsAssignableFrom(aType))
            {
                if (aType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    RectTransform rect = (RectTransform)New(aType);
                    rect.Replace(transform);
                    transform.mDestroyed = true;
                    mComponents[0] = rect;
                }
                return transform;
            }
            Component c = New(aType);
            mComponents.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.sBehaviours.Add((MonoBehaviour)c);
            }
            return c;
        }

        Component New(Type aType)
        {
            Component c = (Component)Activator.CreateInstance(aType, true);
            c.mGameObject = this;
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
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

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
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
            foreach (Transform child in transform.mChildren)
            {
                child.gameObject.CollectInChildren(aIncludeInactive, aList);
            }
        }

        public void SendMessage(string aMethodName, SendMessageOptions aOptions)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                {
                    object result;
                    received |= !mb.mDestroyed && Engine.Call(mb, aMethodName, null, out result);
                }
            }
            if (!received && aOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + aMethodName + " has no receiver!");
            }
        }

        public static GameObject Find(string aName)
        {
            string[] path = aName.TrimStart('/').Split('/');
            List<SceneData> scenes = new List<SceneData>(Engine.sScenes) { Engine.sDontDestroyScene };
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
