// Stand-in for UnityEngine (Unity engine): MonoBehaviour (lifecycle flags, coroutines).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableSent;

        internal void SendEnable(bool aEnable)
        {
            if (mEnableSent != aEnable)
            {
                mEnableSent = aEnable;
                Engine.Call(this, aEnable ? "OnEnable" : "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator aRoutine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, aRoutine);
            Engine.sCoroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string aMethodName)
        {
            object result;
            if (!Engine.Call(this, aMethodName, null, out result) || !(result is IEnumerator))
            {
                Debug.LogError("Coroutine '" + aMethodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)result);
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
