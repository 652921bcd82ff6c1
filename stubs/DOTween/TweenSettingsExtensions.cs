// Stand-in for DG.Tweening (DOTween): TweenSettingsExtensions, the chained settings.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // amplitude: the overshoot of the Back eases, the number of flashes of the Flash eases.
        public static T SetEase<T>(this T t, Ease ease, float amplitude = EaseManager.DEFAULT_OVERSHOOT, float period = 0) where T : Tween
        {
            t.mEase = ease;
            t.mOvershoot = amplitude;
            return t;
        }

        // loops: -1 = forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.mLoops = loops;
            t.mLoopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.mRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.mOnComplete = action;
            return t;
        }
    }
}
