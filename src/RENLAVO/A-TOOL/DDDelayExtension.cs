/*
 * Schedules delayed, repeating and per-frame callbacks as coroutines on a GameObject's Timing
 * component, adding that component if it is missing. Each call gets a DelayItem with an optional
 * tag, held in a static list per Timing. The coroutine reads the item's pause and kill flags every
 * frame, while the pause, resume, kill and query methods find items by tag in that list and set
 * those flags. One-shot items leave the list just before their action runs; repeating ones stay
 * until killed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using MovementEffects;

namespace RENLAVO
{
    // GameObject 上的调度：协程跑在该对象的 Timing 组件上，可按 tag 暂停、恢复、杀死
    public static class DDDelayExtension
    {
        private class DelayItem
        {
            public string mTag;
            public bool mIsPause;
            public bool mIsKilled;
        }

        /// <summary>
        /// Entries for destroyed Timing components are purged only when a new Timing is first
        /// registered in GetItems.
        /// </summary>
        private static Dictionary<Timing, List<DelayItem>> sItems = new Dictionary<Timing, List<DelayItem>>();

        private static Timing GetTiming(GameObject aGameObject)
        {
            Timing timing = aGameObject.GetComponent<Timing>();
            if (timing == null)
            {
                timing = aGameObject.AddComponent<Timing>();
            }
            return timing;
        }

        private static List<DelayItem> GetItems(GameObject aGameObject)
        {
            Timing timing = GetTiming(aGameObject);
            List<DelayItem> items;
            if (!sItems.TryGetValue(timing, out items))
            {
                foreach (Timing destroyed in sItems.Keys.Where(key => key == null).ToList())
                {
                    sItems.Remove(destroyed);
                }
                items = new List<DelayItem>();
                sItems.Add(timing, items);
            }
            return items;
        }

        private static void Start(GameObject aGameObject, string aTag, float aDelay, bool aIsRepeat, Action aAction)
        {
            List<DelayItem> items = GetItems(aGameObject);
            // Tags may repeat and may be null; every tag-based call acts on all items whose tag
            // matches.
            var item = new DelayItem { mTag = aTag };
            items.Add(item);
            // Coroutines on the target stop when it is destroyed or deactivated, so the callback
            // never fires then.
            GetTiming(aGameObject).StartCoroutine(Run(items, item, aDelay, aIsRepeat, aAction));
        }

        /// <summary>
        /// Counts scaled Time.deltaTime, so a zero timeScale halts it, and yields before each
        /// check, so even a zero delay waits one frame. The count restarts each cycle without
        /// carrying overshoot: a period of 0.5 with frames of 0.2 fires at 0.6, 1.2, 1.8. A pause
        /// freezes the count and holds the loop even after the count has reached the delay.
        /// </summary>
        private static IEnumerator Run(List<DelayItem> aItems, DelayItem aItem, float aDelay, bool aIsRepeat, Action aAction)
        {
            do
            {
                float waited = 0f;
                do
                {
                    yield return null;
                    // A kill takes effect on the next frame, before any further counting or call.
                    if (aItem.mIsKilled)
                    {
                        yield break;
                    }
                    if (!aItem.mIsPause)
                    {
                        waited += Time.deltaTime;
                    }
                }
                while (aItem.mIsPause || waited < aDelay);
                if (!aIsRepeat)
                {
                    // Removed before the call so the action can reschedule the same tag, and
                    // DelayContains inside it no longer sees this item.
                    aItems.Remove(aItem);
                }
                aAction();
            }
            while (aIsRepeat);
        }

        public static void DelayCall(this GameObject aGameObject, string aTag, float aDelay, Action aAction)
        {
            Start(aGameObject, aTag, aDelay, false, aAction);
        }

        /// <summary>
        /// aArg is captured when scheduling, not read again when the call fires.
        /// </summary>
        public static void DelayCall<T>(this GameObject aGameObject, string aTag, float aDelay, Action<T> aAction, T aArg)
        {
            Start(aGameObject, aTag, aDelay, false, () => aAction(aArg));
        }

        public static void DelayCallRepeat(this GameObject aGameObject, string aTag, float aPeriod, Action aAction)
        {
            Start(aGameObject, aTag, aPeriod, true, aAction);
        }

        public static void DelayCallRepeat<T>(this GameObject aGameObject, string aTag, float aPeriod, Action<T> aAction, T aArg)
        {
            Start(aGameObject, aTag, aPeriod, true, () => aAction(aArg));
        }

        /// <summary>
        /// A repeat with zero delay: fires every frame, from the next frame on.
        /// </summary>
        public static void DelayCallEveryFrame(this GameObject aGameObject, string aTag, Action aAction)
        {
            Start(aGameObject, aTag, 0f, true, aAction);
        }

        public static void DelayCallEveryFrame<T>(this GameObject aGameObject, string aTag, Action<T> aAction, T aArg)
        {
            Start(aGameObject, aTag, 0f, true, () => aAction(aArg));
        }

        /// <summary>
        /// Untagged items get a null tag, and since null equals null, DelayPause, DelayKill or
        /// DelayContains with a null tag match all of them.
        /// </summary>
        public static void DelayCall(this GameObject aGameObject, float aDelay, Action aAction)
        {
            Start(aGameObject, null, aDelay, false, aAction);
        }

        public static void DelayCall<T>(this GameObject aGameObject, float aDelay, Action<T> aAction, T aArg)
        {
            Start(aGameObject, null, aDelay, false, () => aAction(aArg));
        }

        public static void DelayCallRepeat(this GameObject aGameObject, float aPeriod, Action aAction)
        {
            Start(aGameObject, null, aPeriod, true, aAction);
        }

        public static void DelayCallRepeat<T>(this GameObject aGameObject, float aPeriod, Action<T> aAction, T aArg)
        {
            Start(aGameObject, null, aPeriod, true, () => aAction(aArg));
        }

        public static void DelayCallEveryFrame(this GameObject aGameObject, Action aAction)
        {
            Start(aGameObject, null, 0f, true, aAction);
        }

        public static void DelayCallEveryFrame<T>(this GameObject aGameObject, Action<T> aAction, T aArg)
        {
            Start(aGameObject, null, 0f, true, () => aAction(aArg));
        }

        /// <summary>
        /// Like every query here, it goes through GetItems, which adds a Timing component to an
        /// object that has none.
        /// </summary>
        private static bool SetPause(GameObject aGameObject, string aTag, bool aIsAll, bool aIsPause)
        {
            bool found = false;
            foreach (DelayItem item in GetItems(aGameObject))
            {
                if (aIsAll || item.mTag == aTag)
                {
                    // A paused one-shot stays listed and fires once its remaining time passes
                    // after resuming.
                    item.mIsPause = aIsPause;
                    found = true;
                }
            }
            return found;
        }

        public static bool DelayPause(this GameObject aGameObject, string aTag)
        {
            return SetPause(aGameObject, aTag, false, true);
        }

        public static bool DelayResume(this GameObject aGameObject, string aTag)
        {
            return SetPause(aGameObject, aTag, false, false);
        }

        public static bool DelayPauseAll(this GameObject aGameObject)
        {
            return SetPause(aGameObject, null, true, true);
        }

        public static bool DelayResumeAll(this GameObject aGameObject)
        {
            return SetPause(aGameObject, null, true, false);
        }

        // 返回杀死的调度个数
        public static int DelayKill(this GameObject aGameObject, string aTag)
        {
            List<DelayItem> items = GetItems(aGameObject);
            foreach (DelayItem item in items)
            {
                if (item.mTag == aTag)
                {
                    item.mIsKilled = true;
                }
            }
            // Returns the matching count: three items tagged "spin" give 3, and an unknown tag
            // gives 0.
            return items.RemoveAll(item => item.mIsKilled);
        }

        public static void DelayKillAll(this GameObject aGameObject)
        {
            List<DelayItem> items = GetItems(aGameObject);
            foreach (DelayItem item in items)
            {
                item.mIsKilled = true;
            }
            // Flagged first, so each coroutine ends on its next frame even though the list is
            // cleared.
            items.Clear();
        }

        public static string DelayDump(this GameObject aGameObject)
        {
            var sb = new StringBuilder();
            foreach (DelayItem item in GetItems(aGameObject))
            {
                // One line per item, such as "move, paused" or "(no tag), running".
                sb.Append(item.mTag ?? "(no tag)").Append(item.mIsPause ? ", paused" : ", running").Append('\n');
            }
            return sb.ToString();
        }

        public static bool DelayContains(this GameObject aGameObject, string aTag)
        {
            return GetItems(aGameObject).Exists(item => item.mTag == aTag);
        }

        public static bool DelayIsPause(this GameObject aGameObject, string aTag)
        {
            // True when any item with the tag is paused, even if others sharing it still run.
            return GetItems(aGameObject).Exists(item => item.mTag == aTag && item.mIsPause);
        }
    }
}
