// Stand-in for DG.Tweening (DOTween): Sequence, tweens played one after another.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        readonly List<Tween> mTweens = new List<Tween>();

        internal Sequence()
        {
            mEase = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            mTweens.Add(t);
            mDuration += Length(t);
            return this;
        }

        static float Length(Tween aTween)
        {
            return aTween.mDuration * Math.Max(1, aTween.mLoops);
        }

        internal override void Render(float aT)
        {
            float position = EaseManager.Evaluate(mEase, aT, mOvershoot) * mDuration;
            float start = 0;
            foreach (Tween tween in mTweens)
            {
                float length = Length(tween);
                if (position >= start)
                {
                    tween.Goto(Math.Min(position - start, length));
                }
                start += length;
            }
        }

        internal override bool TargetDestroyed()
        {
            return mTweens.Exists(t => t.TargetDestroyed());
        }
    }
}
