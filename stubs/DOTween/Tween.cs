// Stand-in for DG.Tweening (DOTween): Tween, the base of tweeners and sequences.
using System;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal Object mTarget;
        internal float mDuration;
        internal int mLoops = 1;
        internal LoopType mLoopType = LoopType.Restart;
        internal Ease mEase = Ease.OutQuad;
        internal float mOvershoot = EaseManager.DEFAULT_OVERSHOOT;
        internal bool mRelative;
        internal Action mOnComplete;
        internal bool mIsActive = true;
        float mElapsed;

        // aT: the (un-eased) place in the current loop, 0..1, already reversed for a backward yoyo loop.
        internal abstract void Render(float aT);

        internal virtual bool TargetDestroyed()
        {
            return (object)mTarget != null && mTarget == null;
        }

        public void Kill(bool complete)
        {
            mIsActive = false;
        }

        internal void Update(float aDeltaTime)
        {
            mElapsed += aDeltaTime;
            if (Goto(mElapsed))
            {
                mIsActive = false;
                mOnComplete?.Invoke();
            }
        }

        // Puts the tween at aPosition seconds from its start (loops included); true when that is its end.
        internal bool Goto(float aPosition)
        {
            bool complete = mLoops >= 0 && aPosition >= mDuration * mLoops;
            int loop = complete ? mLoops - 1 : mDuration > 0 ? (int)(aPosition / mDuration) : 0;
            float t = complete || mDuration <= 0 ? 1 : aPosition / mDuration - loop;
            if (mLoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            Render(t);
            return complete;
        }
    }
}
