// Stand-in for DG.Tweening (DOTween): TweenSettingsExtensions, the chained settings.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.mEase = ease;
            t.mOvershoot = EaseManager.DEFAULT_OVERSHOOT;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.mEase = ease;
            t.mOvershoot = amplitude;
            return t;
        }

        // loops: -1 = forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.mLoops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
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

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnComplete = action;
            return t;
        }
    }
}
