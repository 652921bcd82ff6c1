/*
 * Runs actions after a delay measured in realtimeSinceStartup, so game time scaling does not
 * affect them. DelayCall stores each action with an absolute due time. Update on the persistent
 * singleton scans the list every frame, invokes the actions that are due and removes them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENLAVO
{
    /// <summary>
    /// 功能同 coroutine,unityengine.invoke, Run()。适应场景，在elasped飞速运动的情况下使用
    /// </summary>
    class DDRealTimeDelayCall : MonoBehaviour
    {
        static DDRealTimeDelayCall _sInstance = null;
        DDRealTimeDelayCall() { }
        public static DDRealTimeDelayCall sInstance
        {
            get
            {
                if (_sInstance) return _sInstance;
                GameObject go = DDDontDestroy.NewDontDestroyGO("DDRealTimeDelayCall");
                _sInstance = go.AddComponent<DDRealTimeDelayCall>();
                return _sInstance;
            }
        }

        /// <summary>
        /// Pairs of action and absolute due time; the list is unsorted, so every entry is checked
        /// each frame.
        /// </summary>
        List<KeyValuePair<Action, float>> _Actions = new List<KeyValuePair<Action, float>>();

        void Update()
        {
            float nowTime = Time.realtimeSinceStartup;
            for (int i = 0; i < _Actions.Count; i++)
            {
                if (_Actions[i].Value <= nowTime)
                {
                    try
                    {

                        // An exception is logged and the entry is still removed, so a failing
                        // action neither stops the loop nor runs again.
                        _Actions[i].Key();
                    }
                    catch (Exception exp)
                    {
                        Debug.LogException(exp);
                    }
                    _Actions.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into index i is not
                    // skipped.
                    i--;
                }
            }
        }

        public void DelayCall(float aDelayTime, Action aAction)
        {
            float now = Time.realtimeSinceStartup;
            // Example: a delay of 2 at realtime 10.0 gives a due time of 12.0. A delay of 0 or
            // less still runs on the next Update, never inside this call.
            _Actions.Add(new KeyValuePair<Action, float>(aAction, now + aDelayTime));
        }
    }

}
