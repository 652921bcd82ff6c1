// Stand-in for DG.Tweening (DOTween): EaseManager, the ease curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Any ease the switch does not name comes out linear here, while DOTween gives each ease its
    /// own curve.
    /// </summary>
    internal static class EaseManager
    {
        public const float DEFAULT_OVERSHOOT = 1.70158f;

        // aOvershoot: the overshoot of the Back eases, the number of flashes of the Flash eases.
        public static float Evaluate(Ease aEase, float t, float aOvershoot)
        {
            if (aEase == Ease.Flash || aEase == Ease.OutFlash || aEase == Ease.InOutFlash)
            {
                return Flash(t, aOvershoot);
            }
            if (t <= 0)
            {
                return 0;
            }
            if (t >= 1)
            {
                return 1;
            }
            float s = aOvershoot;
            switch (aEase)
            {
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.OutExpo:
                    return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2;
                    if (t < 1)
                    {
                        return 0.5f * (t * t * ((s + 1) * t - s));
                    }
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                default:
                    return t;
            }
        }

        // There and back aFlashes times (t: 0..1): an even count ends where it started.
        static float Flash(float t, float aFlashes)
        {
            int count = Math.Max(1, (int)Math.Round(aFlashes));
            float place = t * count;
            int step = (int)place;
            return step % 2 == 0 ? place - step : 1 - (place - step);
        }
    }
}
