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
        public static List<Object> sDestroyQueue = new List<Object>();
        public static List<SceneData> sScenes = new List<SceneData>();
        public static SceneData sDontDestroyScene;
        public static SceneData sActiveScene;
        public static List<Action> sSceneOps = new List<Action>();
        public static List<Action> sLater = new List<Action>();
        public static Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        public static Dictionary<string, Object> sResources = new Dictionary<string, Object>();
        public static int sBuilding;
        public static List<GameObject> sPendingAwake = new List<GameObject>();

        static Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static void Clear()
        {
            foreach (GameObject go in sObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents)
                {
                    c.mDestroyed = true;
                }
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sDestroyQueue.Clear();
            sScenes.Clear();
            sDontDestroyScene = null;
            sActiveScene = null;
            sSceneOps.Clear();
            sLater.Clear();
            sBuilders.Clear();
            sResources.Clear();
            sBuilding = 0;
            sPendingAwake.Clear();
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

        public static SceneData DontDestroyScene()
        {
            if (sDontDestroyScene == null)
            {
                sDontDestroyScene = new SceneData("DontDestroyOnLoad");
            }
            return sDontDestroyScene;
        }

        public static MethodInfo FindMethod(Type aType, string aName)
        {
            Dictionary<string, MethodInfo> byName;
            if (!sMethods.TryGetValue(aType, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                sMethods[aType] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(aName, out found))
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
            byName[aName] = found;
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
            if (sBuilding > 0)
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
            if (aBehaviour.mEnabled && !aBehaviour.mEnableSent && !aBehaviour.mDestroyed && go.activeInHierarchy)
            {
                aBehaviour.mEnableSent = true;
                Call(aBehaviour, "OnEnable");
            }
        }

        public static void Activate(GameObject aObject)
        {
            foreach (Component c in aObject.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    AwakeBehaviour(mb);
                }
            }
            foreach (Transform child in aObject.transform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        public static void Deactivate(GameObject aObject)
        {
            foreach (Component c in aObject.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                mb.StopAllCoroutines();
                if (mb.mEnableSent)
                {
                    mb.mEnableSent = false;
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in aObject.transform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        public static void DestroyComponent(Component aComponent)
        {
            if (aComponent.mDestroyed)
            {
                return;
            }
            MonoBehaviour mb = aComponent as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                if (mb.mEnableSent)
                {
                    mb.mEnableSent = false;
                    Call(mb, "OnDisable");
                }
                if (mb.mAwoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            aComponent.mDestroyed = true;
            aComponent.gameObject.mComponents.Remove(aComponent);
        }

        public static void DestroyObject(GameObject aObject)
        {
            if (aObject.mDestroyed)
            {
                return;
            }
            if (aObject.activeInHierarchy)
            {
                Deactivate(aObject);
            }
            List<GameObject> all = new List<GameObject>();
            Collect(aObject, all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        mb.StopAllCoroutines();
                        if (mb.mAwoken && !mb.mDestroyed)
                        {
                            Call(mb, "OnDestroy");
                        }
                    }
                }
            }
            foreach (GameObject go in all)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents)
                {
                    c.mDestroyed = true;
                }
                sObjects.Remove(go);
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

        static void Collect(GameObject aObject, List<GameObject> aAll)
        {
            aAll.Add(aObject);
            foreach (Transform child in aObject.transform.mChildren)
            {
                Collect(child.gameObject, aAll);
            }
        }

        public static void Build(SceneData aScene, Action aBuild)
        {
            sActiveScene = aScene;
            sBuilding++;
            try
            {
                aBuild();
            }
            finally
            {
                sBuilding--;
            }
            if (sBuilding > 0)
            {
                return;
            }
            GameObject[] pending = sPendingAwake.ToArray();
            sPendingAwake.Clear();
            foreach (GameObject go in pending)
            {
                if (!go.mDestroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.mComponents.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            AwakeBehaviour(mb);
                        }
                    }
                }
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
            SceneData scene = new SceneData(aName);
            sScenes.Add(scene);
            Build(scene, sBuilders[aName]);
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
                if (!c.mDone && c.Ready())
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

            while (sDestroyQueue.Count > 0)
            {
                Object[] queue = sDestroyQueue.ToArray();
                sDestroyQueue.Clear();
                foreach (Object o in queue)
                {
                    Object.DestroyImmediate(o);
                }
            }
            sBehaviours.RemoveAll(mb => mb.mDestroyed);
            Input.EndFrame();
        }
    }
}
