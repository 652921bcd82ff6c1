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

        internal override void Startup()
        {
            mApply = mSetup(this);
        }

        internal override void Render(float aT)
        {
            mApply(EaseManager.Evaluate(mEase, aT, mOvershoot));
        }

        internal static Tweener ForFloat(Object aTarget, Func<float> aGet, Action<float> aSet, float aEnd, float aDuration)
        {
            return new Tweener(aTarget, aDuration, aTweener =>
            {
                float start = aGet();
                float end = aTweener.mRelative ? start + aEnd : aEnd;
                return k => aSet(k == 0 ? start : k == 1 ? end : start + (end - start) * k);
            });
        }

        internal static Tweener ForVector3(Object aTarget, Func<Vector3> aGet, Action<Vector3> aSet, Vector3 aEnd, float aDuration)
        {
            return new Tweener(aTarget, aDuration, aTweener =>
            {
                Vector3 start = aGet();
                Vector3 end = aTweener.mRelative ? start + aEnd : aEnd;
                return k => aSet(k == 0 ? start : k == 1 ? end : start + (end - start) * k);
            });
        }
    }
}
