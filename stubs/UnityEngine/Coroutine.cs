// Stand-in for UnityEngine (Unity engine): Coroutine and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float mSeconds;

        public WaitForSeconds(float aSeconds)
        {
            mSeconds = aSeconds;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mDone;
        Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        int mFrame;
        double mUntil;
        WWW mWww;

        internal Coroutine(MonoBehaviour aOwner, IEnumerator aRoutine)
        {
            mOwner = aOwner;
            mRoutine = aRoutine;
            mStack.Push(aRoutine);
        }

        // What it yielded last is over: a frame (yield null), the WaitForSeconds or the WWW.
        internal bool Ready()
        {
            return Time.frameCount > mFrame && Time.sTime + 1e-6 >= mUntil && (mWww == null || mWww.isDone);
        }

        internal void Step()
        {
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    mDone = true;
                    return;
                }
                if (mDone)
                {
                    return;
                }
                if (!more)
                {
                    mStack.Pop();
                    mDone = mStack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    mStack.Push((IEnumerator)current);
                    continue;
                }
                // Any other yielded value, a Coroutine included, only waits a frame here; Unity
                // waits for a yielded Coroutine to finish.
                WaitForSeconds wait = current as WaitForSeconds;
                mFrame = Time.frameCount;
                mUntil = wait != null ? Time.sTime + wait.mSeconds : 0;
                mWww = current as WWW;
                return;
            }
        }
    }
}
