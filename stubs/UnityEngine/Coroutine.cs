// Stand-in for UnityEngine (Unity engine): Coroutine and the yield instructions (YieldInstruction, WaitForSeconds, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float aSeconds)
        {
            mSeconds = aSeconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal string mMethodName;
        internal bool mDone;
        Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        object mWait;
        int mFrame;
        double mUntil;

        internal Coroutine(MonoBehaviour aOwner, IEnumerator aRoutine, string aMethodName)
        {
            mOwner = aOwner;
            mRoutine = aRoutine;
            mMethodName = aMethodName;
            mStack.Push(aRoutine);
        }

        internal bool Ready()
        {
            if (Time.frameCount <= mFrame)
            {
                return false;
            }
            if (mWait is WaitForSeconds)
            {
                return Time.sTime + 1e-6 >= mUntil;
            }
            if (mWait is Coroutine)
            {
                return ((Coroutine)mWait).mDone;
            }
            if (mWait is WWW)
            {
                return ((WWW)mWait).isDone;
            }
            if (mWait is AsyncOperation)
            {
                return ((AsyncOperation)mWait).isDone;
            }
            return true;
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
                mWait = current;
                mFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    mUntil = Time.sTime + ((WaitForSeconds)current).mSeconds;
                }
                return;
            }
        }
    }
}
