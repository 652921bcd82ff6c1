// Stand-in for DG.Tweening (DOTween): Tweener, a tween of one value.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> mSetup;
        Action<float> mApply;

        // aSetup runs on the first update: it reads the start value and returns the setter of the eased fraction.
        internal Tweener(Object aTarget, float aDuration, Func<Tweener, Action<float>> aSetup)
        {
            mTarget = aTarget;
            mDuration = aDuration;
            mSetup = aSetup;
            DOTween.Add(this);
        }

        internal override void Render(float aT)
        {
            if (mApply == null)
            {
                mApply = mSetup(this);
            }
            mApply(EaseManager.Evaluate(mEase, aT, mOvershoot));
        }

        internal static Tweener ForVector3(Object aTarget, Func<Vector3> aGet, Action<Vector3> aSet, Vector3 aEnd, float aDuration)
        {
            return new Tweener(aTarget, aDuration, aTweener =>
            {
                Vector3 start = aGet();
                Vector3 end = aTweener.mRelative ? start + aEnd : aEnd;
                return k => aSet(k == 1 ? end : start + (end - start) * k);
            });
        }

        // One number inside a value (aPart reads it, aWith puts it in), the rest left as other tweens set it.
        internal static Tweener ForPart<T>(Object aTarget, Func<T> aGet, Action<T> aSet, Func<T, float> aPart, Func<T, float, T> aWith, float aEnd, float aDuration)
        {
            return new Tweener(aTarget, aDuration, aTweener =>
            {
                float start = aPart(aGet());
                return k => aSet(aWith(aGet(), k == 1 ? aEnd : start + (aEnd - start) * k));
            });
        }
    }
}
