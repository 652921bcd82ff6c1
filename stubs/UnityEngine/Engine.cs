// Stand-in for UnityEngine (Unity engine): the player loop, object lifecycle and message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string mName;
        public bool mLoaded = true;
        public List<GameObject> mRoots = new List<GameObject>();

        public SceneData(string aName)
        {
            mName = aName;
        }
    }

    internal static class Engine
    {
        public static HashSet<GameObject> sObjects = new HashSet<GameObject>();
        public static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        public static List<Coroutine> sCoroutines = new List<Coroutine>();
        public static List<GameObject> sDestroyQueue = new List<GameObject>();
        public static List<SceneData> sScenes = new List<SceneData>();
        public static SceneData sDontDestroyScene = new SceneData("DontDestroyOnLoad");
        public static SceneData sActiveScene;
        public static List<Action> sSceneOps = new List<Action>();
        public static List<Action> sLater = new List<Action>();
        public static Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        public static Dictionary<string, Object> sResources = new Dictionary<string, Object>();
        // The objects of the scene being built, awoken once the host's builder is done (null when no scene is being built).
        public static List<GameObject> sPendingAwake;

        static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

        public static void Clear()
        {
            foreach (GameObject go in sObjects)
            {
                Forget(go);
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sDestroyQueue.Clear();
            sScenes.Clear();
            sDontDestroyScene = new SceneData("DontDestroyOnLoad");
            sActiveScene = null;
            sSceneOps.Clear();
            sLater.Clear();
            sBuilders.Clear();
            sResources.Clear();
            sPendingAwake = null;
        }

        public static SceneData CreationScene()
        {
            if (sActiveScene == null)
            {
                sActiveScene = new SceneData("");
                sScenes.Add(sActiveScene);
            }
            return sActiveScene;
        }

        // The message method of that name (private ones too) declared by the behaviour's class or a base class of it.
        static MethodInfo FindMethod(Type aType, string aName)
        {
            MethodInfo found;
            if (sMethods.TryGetValue((aType, aName), out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = aType; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == aName && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            sMethods[(aType, aName)] = found;
            return found;
        }

        public static bool Call(MonoBehaviour aTarget, string aName, object aArg, out object aResult)
        {
            aResult = null;
            MethodInfo m = FindMethod(aTarget.GetType(), aName);
            if (m == null)
            {
                return false;
            }
            try
            {
                aResult = m.Invoke(aTarget, m.GetParameters().Length == 1 ? new object[] { aArg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        public static void Call(MonoBehaviour aTarget, string aName, object aArg = null)
        {
            object result;
            Call(aTarget, aName, aArg, out result);
        }

        public static bool Live(MonoBehaviour aBehaviour)
        {
            return !aBehaviour.mDestroyed && aBehaviour.mAwoken && aBehaviour.mEnabled && aBehaviour.gameObject.activeInHierarchy;
        }

        public static void AwakeBehaviour(MonoBehaviour aBehaviour)
        {
            GameObject go = aBehaviour.gameObject;
            if (aBehaviour.mDestroyed || !go.activeInHierarchy || go.sceneData == null)
            {
                return;
            }
            if (sPendingAwake != null)
            {
                if (!sPendingAwake.Contains(go))
                {
                    sPendingAwake.Add(go);
                }
                return;
            }
            if (!aBehaviour.mAwoken)
            {
                aBehaviour.mAwoken = true;
                Call(aBehaviour, "Awake");
            }
            if (aBehaviour.mEnabled && !aBehaviour.mDestroyed && go.activeInHierarchy)
            {
                aBehaviour.SendEnable(true);
            }
        }

        // The object became active (Awake, OnEnable) or inactive (OnDisable, its coroutines stop) in the hierarchy.
        public static void Activate(GameObject aObject, bool aActive)
        {
            foreach (MonoBehaviour mb in aObject.GetComponents<MonoBehaviour>())
            {
                if (aActive)
                {
                    AwakeBehaviour(mb);
                }
                else
                {
                    mb.StopAllCoroutines();
                    mb.SendEnable(false);
                }
            }
            foreach (Transform child in aObject.transform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                {
                    Activate(child.gameObject, aActive);
                }
            }
        }

        public static void DestroyObject(GameObject aObject)
        {
            if (aObject == null)
            {
                return;
            }
            if (aObject.activeInHierarchy)
            {
                Activate(aObject, false);
            }
            Transform[] all = aObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in all)
            {
                foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    mb.StopAllCoroutines();
                    if (mb.mAwoken && !mb.mDestroyed)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
            }
            foreach (Transform t in all)
            {
                Forget(t.gameObject);
                sObjects.Remove(t.gameObject);
            }
            Transform parent = aObject.transform.mParent;
            if (parent != null)
            {
                parent.mChildren.Remove(aObject.transform);
            }
            else if (aObject.mScene != null)
            {
                aObject.mScene.mRoots.Remove(aObject);
            }
        }

        static void Forget(GameObject aObject)
        {
            aObject.mDestroyed = true;
            foreach (Component c in aObject.mComponents)
            {
                c.mDestroyed = true;
            }
        }

        public static void LoadNow(string aName, LoadSceneMode aMode)
        {
            if (aMode == LoadSceneMode.Single)
            {
                foreach (SceneData s in sScenes.ToArray())
                {
                    UnloadNow(s);
                }
            }
            sActiveScene = new SceneData(aName);
            sScenes.Add(sActiveScene);
            List<GameObject> pending = sPendingAwake = new List<GameObject>();
            try
            {
                sBuilders[aName]();
            }
            finally
            {
                sPendingAwake = null;
            }
            foreach (GameObject go in pending)
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    AwakeBehaviour(mb);
                }
            }
        }

        public static void UnloadNow(SceneData aScene)
        {
            if (!sScenes.Contains(aScene))
            {
                return;
            }
            foreach (GameObject go in aScene.mRoots.ToArray())
            {
                DestroyObject(go);
            }
            aScene.mLoaded = false;
            sScenes.Remove(aScene);
            if (sActiveScene == aScene)
            {
                sActiveScene = sScenes.Count > 0 ? sScenes[sScenes.Count - 1] : null;
            }
        }

        // Run at the next frame, before Update: how the plug-in stand-ins answer later, as their SDKs do.
        public static void Later(Action aAction)
        {
            sLater.Add(aAction);
        }

        public static void Frame()
        {
            // Each frame moves time on by the same step set by the host, where Unity measures the
            // real time between frames.
            Time.Advance(EngineHost.FrameTime);
            Action[] ops = sSceneOps.ToArray();
            sSceneOps.Clear();
            foreach (Action op in ops)
            {
                op();
            }

            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in sBehaviours.ToArray())
                {
                    if (!mb.mStarted && Live(mb))
                    {
                        mb.mStarted = true;
                        started = true;
                        object result;
                        Call(mb, "Start", null, out result);
                        IEnumerator routine = result as IEnumerator;
                        if (routine != null)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }

            Action[] later = sLater.ToArray();
            sLater.Clear();
            foreach (Action action in later)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            // The loop never calls FixedUpdate or OnGUI, which Unity's player loop also calls on
            // live behaviours.
            MonoBehaviour[] behaviours = sBehaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.mStarted && Live(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.Ready())
                {
                    c.Step();
                }
            }
            sCoroutines.RemoveAll(c => c.mDone);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.mStarted && Live(mb))
                {
                    Call(mb, "LateUpdate");
                }
            }

            for (int i = 0; i < sDestroyQueue.Count; i++)
            {
                DestroyObject(sDestroyQueue[i]);
            }
            sDestroyQueue.Clear();
            sBehaviours.RemoveAll(mb => mb.mDestroyed);
            Input.EndFrame();
        }
    }
}
