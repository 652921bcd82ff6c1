/*
 * Lets callers on any thread schedule delayed actions that then start as coroutines on the Unity
 * main thread. MTDelayCall builds a coroutine that waits in real time and queues a starter for it
 * in a static dictionary under a lock. Update drains that dictionary every frame and starts the
 * queued coroutines. The sInstance getter creates a persistent GameObject on first use, and that
 * object must exist for Update to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    public class DDMTDelayCallManager : MonoBehaviour
    {
        /// <summary>
        /// Custom yield instruction: Unity keeps resuming while MoveNext returns true, so the wait
        /// ends once realtimeSinceStartup has moved waitTime seconds past construction, whatever
        /// Time.timeScale is.
        /// </summary>
        public class MyRealTimeWaitForSeconds : IEnumerator
        {
            float waitTime;
            float lastTime = Time.realtimeSinceStartup;
            public MyRealTimeWaitForSeconds(float second)
            {
                waitTime = second;
            }

            public object Current
            {
                get
                {
                    // Current reports the seconds elapsed so far rather than a nested yield value.
                    return Time.realtimeSinceStartup - lastTime;
                }
            }

            public bool MoveNext()
            {
                return Time.realtimeSinceStartup - lastTime < waitTime;
            }

            public void Reset()
            {
                lastTime = Time.realtimeSinceStartup;
            }

        }


        static DDMTDelayCallManager _sInstance = null;

        public static DDMTDelayCallManager sInstance
        {
            get
            {
                // Unity's bool conversion treats a destroyed component as false, so a destroyed
                // instance is replaced by a new one.
                if (_sInstance)
                {
                    return _sInstance;
                }
                GameObject gameObjectInstance = new GameObject();
                gameObjectInstance.name = "DDMTDelayCallManager";
                _sInstance = gameObjectInstance.AddComponent<DDMTDelayCallManager>();
                DontDestroyOnLoad(gameObjectInstance);

                return _sInstance;
            }
        }

        /// <summary>
        /// Yields the real-time wait and then invokes the action on the main thread inside the
        /// coroutine.
        /// </summary>
        IEnumerator _dontcallthisDelayCall(float aDelayTime, Action aAction)
        {
            yield return new MyRealTimeWaitForSeconds(aDelayTime);
            aAction();
        }

        static Dictionary<IEnumerator, Action> sExecuteOnMainThread = new Dictionary<IEnumerator, Action>();

        void Update()
        {

            // Each queued starter is invoked and the dictionary is then cleared, all under the
            // lock, so a concurrent MTDelayCall cannot change the dictionary during enumeration.
            lock (sExecuteOnMainThread)
            {
                foreach (KeyValuePair<IEnumerator, Action> kv in sExecuteOnMainThread)
                {
                    kv.Value();
                }
                sExecuteOnMainThread.Clear();

            }
        }

        public IEnumerator MTDelayCall(float aDelayTime, Action aAction)
        {
            IEnumerator routine = _dontcallthisDelayCall(aDelayTime, aAction);

            lock (sExecuteOnMainThread)
            {
                // The entry is keyed by the routine itself, so the returned enumerator serves as
                // the handle MTKillDelayCall uses to drop it before it starts.
                sExecuteOnMainThread[routine] = () => {
                    StartCoroutine(routine);
                };

            }

            return routine;
        }

        public void MTKillDelayCall(IEnumerator e)
        {
            lock (sExecuteOnMainThread)
            {
                // Removes a routine that has not started yet from the queue and stops it if it is
                // already running.
                sExecuteOnMainThread.Remove(e);
                StopCoroutine(e);
            }

        }
    }

}
