// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Listeners added at run time are not serialized: an Instantiate copy starts without them, as in Unity.
    public class UnityEvent
    {
        [NonSerialized] private readonly List<UnityAction> mCalls = new List<UnityAction>();

        public void AddListener(UnityAction aCall)
        {
            mCalls.Add(aCall);
        }

        /// <summary>
        /// Calls only listeners from AddListener; Unity's Invoke also calls those set in the
        /// Inspector.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in mCalls.ToArray())
            {
                call();
            }
        }
    }
}
