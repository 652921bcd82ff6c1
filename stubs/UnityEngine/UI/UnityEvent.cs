// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEvent, UnityEvent<T0>.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> mCalls;

        protected List<Delegate> calls
        {
            get
            {
                if (mCalls == null)
                {
                    mCalls = new List<Delegate>();
                }
                return mCalls;
            }
        }

        protected void AddCall(Delegate aCall)
        {
            if (aCall != null)
            {
                calls.Add(aCall);
            }
        }

        protected void RemoveCall(Delegate aCall)
        {
            calls.Remove(aCall);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        protected Delegate[] Snapshot()
        {
            return calls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction aCall)
        {
            AddCall(aCall);
        }

        public void RemoveListener(UnityAction aCall)
        {
            RemoveCall(aCall);
        }

        public void Invoke()
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> aCall)
        {
            AddCall(aCall);
        }

        public void RemoveListener(UnityAction<T0> aCall)
        {
            RemoveCall(aCall);
        }

        public void Invoke(T0 aArg0)
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction<T0>)call)(aArg0);
            }
        }
    }
}
