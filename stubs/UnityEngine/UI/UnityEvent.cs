// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Listeners added at run time are not serialized: an Instantiate copy starts without them, as in Unity.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> mCalls;

        public void AddListener(UnityAction aCall)
        {
            if (mCalls == null)
            {
                mCalls = new List<UnityAction>();
            }
            mCalls.Add(aCall);
        }

        public void Invoke()
        {
            if (mCalls == null)
            {
                return;
            }
            foreach (UnityAction call in mCalls.ToArray())
            {
                call();
            }
        }
    }
}
