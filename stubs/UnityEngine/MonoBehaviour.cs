// Stand-in for UnityEngine (Unity engine): MonoBehaviour (lifecycle flags, coroutines).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableSent;

        public Coroutine StartCoroutine(IEnumerator aRoutine)
        {
            return StartCoroutine(aRoutine, null);
        }

        public Coroutine StartCoroutine(string aMethodName, object aValue = null)
        {
            object result;
            if (!Engine.Call(this, aMethodName, aValue, out result) || !(result is IEnumerator))
            {
                Debug.LogError("Coroutine '" + aMethodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)result, aMethodName);
        }

        Coroutine StartCoroutine(IEnumerator aRoutine, string aMethodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, aRoutine, aMethodName);
            Engine.sCoroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator aRoutine)
        {
            foreach (Coroutine c in Engine.sCoroutines)
            {
                if (ReferenceEquals(c.mOwner, this) && c.mRoutine == aRoutine)
                {
                    c.mDone = true;
                }
            }
        }

        public void StopCoroutine(Coroutine aRoutine)
        {
            if (aRoutine != null && ReferenceEquals(aRoutine.mOwner, this))
            {
                aRoutine.mDone = true;
            }
        }

        public void StopCoroutine(string aMethodName)
        {
            foreach (Coroutine c in Engine.sCoroutines)
            {
                if (ReferenceEquals(c.mOwner, this) && c.mMethodName == aMethodName)
                {
                    c.mDone = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.sCoroutines)
            {
                if (ReferenceEquals(c.mOwner, this))
                {
                    c.mDone = true;
                }
            }
        }
    }
}
