/*
 * Sends delayed, repeating and per-frame calls to a single global Timing component that GetGTiming
 * creates the first time it is needed on a DontDestroyOnLoad GameObject. All public scheduling and
 * control methods forward to extension methods on that component's GameObject, so pausing,
 * resuming or killing by tag covers the whole game. GetTiming also keeps one Timing per scene,
 * which ___GetTiming reaches through an object's scene, and it drops entries for scenes that are
 * no longer loaded each time a new one is created.
 */
using System;
using UnityEngine;
using MovementEffects;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
namespace RENLAVO
{
    public static class DDDelay
    {
        //每个Scene都有一个私有的GameObject，该GameObject有着绑定的Component:Timing，所有的调度都是在这些GameObject上进行调度的
        //解决：
        //  在DontDestroyOnLoad场景的GameObject上专门创建了Timing组件，作为全局调度。
        //  使用全局调度来暂停、恢复、杀死整个游戏

        public static Timing ___GetTiming(GameObject obj)
        {
            return GetTiming(obj.scene);
        }
        /// <summary>
        /// Per-scene Timing cache, filled and pruned only in GetTiming.
        /// </summary>
        private static Dictionary<Scene, Timing> sTimings = new Dictionary<Scene, Timing>();
        /// <summary>
        /// Unity's null check on this field treats a destroyed component as false, so GetGTiming
        /// builds a new one in that case.
        /// </summary>
        static Timing sDontDestroyOnLoadTiming = null;
        static UnityEngine.SceneManagement.Scene sDontDestroyOnLoadScene;
        private static Timing GetGTiming()
        {
            if (sDontDestroyOnLoadTiming) return sDontDestroyOnLoadTiming;
            GameObject timingGo = new GameObject("Movement Effects");
            UnityEngine.Object.DontDestroyOnLoad(timingGo);
            // Read after DontDestroyOnLoad has moved the object, so this holds the
            // DontDestroyOnLoad scene that GetTiming compares against.
            sDontDestroyOnLoadScene = timingGo.scene;
            sDontDestroyOnLoadTiming = timingGo.AddComponent<Timing>();
            return sDontDestroyOnLoadTiming;
        }
        private static Timing GetTiming(UnityEngine.SceneManagement.Scene scene)
        {
            // Objects in the persistent scene share the global Timing and do not get a per-scene
            // entry.
            if (scene == sDontDestroyOnLoadScene)
            {
                return sDontDestroyOnLoadTiming;
            }

            Timing timing;

            if (sTimings.TryGetValue(scene, out timing))
            {
                return timing;
            }
            // On a cache miss, stale keys are removed first: every cached scene starts in the set,
            // each loaded scene is taken out, and what is left is deleted. For example, with A and
            // B cached and B and C loaded, only A is removed.
            int sceneCount = SceneManager.sceneCount;

            // clean.
            var scenes = new HashSet<Scene>();
            foreach (KeyValuePair<Scene, Timing> kv in sTimings)
            {
                scenes.Add(kv.Key);
            }
            for (int i = 0; i < sceneCount; ++i)
            {
                var s = SceneManager.GetSceneAt(i);
                scenes.Remove(s);
            }

            foreach (var s in scenes)
            {
                sTimings.Remove(s);
            }

            var timingGo = new GameObject("Movement Effects");
            // The new holder is moved into the requested scene, so it is destroyed when that scene
            // unloads, and its entry is pruned on a later miss.
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(timingGo, scene);
            timing = timingGo.AddComponent<Timing>();
            sTimings.Add(scene, timing);
            return timing;
        }
        public static void DelayCall(string tag, float delay, Action action)
        {
            // The tagged overloads pass the tag through, so the control methods below can address
            // these calls by that tag later.
            GetGTiming().gameObject.DelayCall(tag, delay, action);
        }
        public static void DelayCall<T>(string tag, float delay, Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCall<T>(tag, delay, action, t);
        }

        public static void DelayCallRepeat(string tag, float period, Action action)
        {
            GetGTiming().gameObject.DelayCallRepeat(tag, period, action);
        }
        public static void DelayCallRepeat<T>(string tag, float period, Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCallRepeat<T>(tag, period, action, t);
        }
        public static void DelayCallEveryFrame(string tag, Action action)
        {
            GetGTiming().gameObject.DelayCallEveryFrame(tag, action);
        }
        public static void DelayCallEveryFrame<T>(string tag, Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCallEveryFrame<T>(tag, action, t);
        }
        //------调度中可以执行暂停、恢复、杀死调度
        public static bool DelayPause(string tag)
        {
            // Each result is whatever the matching extension method on the global Timing's
            // GameObject returns.
            return GetGTiming().gameObject.DelayPause(tag);
        }
        public static bool DelayResume(string tag)
        {
            return GetGTiming().gameObject.DelayResume(tag);
        }
        public static bool DelayPauseAll()
        {
            return GetGTiming().gameObject.DelayPauseAll();
        }
        public static bool DelayResumeAll()
        {
            return GetGTiming().gameObject.DelayResumeAll();
        }
        public static int DelayKill(string tag)
        {
            return GetGTiming().gameObject.DelayKill(tag);
        }
        public static void DelayKillAll()
        {
            GetGTiming().gameObject.DelayKillAll();
        }
        public static string DelayDump()
        {
            return GetGTiming().gameObject.DelayDump();
        }
        public static bool DelayContains(string tag)
        {
            return GetGTiming().gameObject.DelayContains(tag);
        }
        public static bool DelayIsPause(string tag)
        {
            return GetGTiming().gameObject.DelayIsPause(tag);
        }
        //------调度中可以执行暂停、恢复、杀死调度 end
        public static void DelayCall(float delay, Action action)
        {
            GetGTiming().gameObject.DelayCall(delay, action);
        }
        public static void DelayCall<T>(float delay, Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCall<T>(delay, action, t);
        }
        public static void DelayCallRepeat(float period, Action action)
        {
            GetGTiming().gameObject.DelayCallRepeat(period, action);
        }
        public static void DelayCallRepeat<T>(float period, Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCallRepeat<T>(period, action, t);
        }
        public static void DelayCallEveryFrame(Action action)
        {
            GetGTiming().gameObject.DelayCallEveryFrame(action);
        }
        public static void DelayCallEveryFrame<T>(Action<T> action, T t)
        {
            GetGTiming().gameObject.DelayCallEveryFrame<T>(action, t);
        }
    }
}
