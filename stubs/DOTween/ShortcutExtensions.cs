// Stand-in for DG.Tweening (DOTween): ShortcutExtensions, the Transform shortcuts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.ForVector3(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// Unlike DOTween, SetRelative has no effect on this or the other single-axis tweens and on
        /// the rotations here.
        /// </summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.ForPart(target, () => target.position, v => target.position = v, v => v.y, (v, y) => new Vector3(v.x, y, v.z), endValue, duration);
        }

        /// <summary>
        /// The snapping argument is ignored here, while DOTween rounds the position to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.ForVector3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.ForPart(target, () => target.localPosition, v => target.localPosition = v, v => v.y, (v, y) => new Vector3(v.x, y, v.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.ForVector3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Tweener.ForPart(target, () => target.localScale, v => target.localScale = v, v => v.x, (v, x) => new Vector3(x, v.y, v.z), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Tweener.ForPart(target, () => target.localScale, v => target.localScale = v, v => v.y, (v, y) => new Vector3(v.x, y, v.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        }

        // Fast: the shortest way to the end angles; FastBeyond360: through every degree between the angles.
        static Tweener Rotate(Transform aTarget, Func<Quaternion> aGet, Action<Quaternion> aSet, Vector3 aEnd, float aDuration, RotateMode aMode)
        {
            return new Tweener(aTarget, aDuration, aTweener =>
            {
                Quaternion startRotation = aGet();
                Vector3 start = startRotation.eulerAngles;
                Vector3 way = aEnd - start;
                if (aMode == RotateMode.Fast)
                {
                    way = new Vector3(ShortestAngle(way.x), ShortestAngle(way.y), ShortestAngle(way.z));
                }
                return k => aSet(k == 0 ? startRotation : Quaternion.Euler(k == 1 ? aEnd : start + way * k));
            });
        }

        static float ShortestAngle(float aAngle)
        {
            aAngle %= 360;
            return aAngle > 180 ? aAngle - 360 : aAngle < -180 ? aAngle + 360 : aAngle;
        }

        /// <summary>
        /// pathType, pathMode and resolution are ignored here, so every path is Catmull-Rom;
        /// DOTween honours each of them.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return new Tweener(target, duration, aTweener =>
            {
                List<Vector3> points = new List<Vector3> { target.localPosition };
                points.AddRange(path);
                return k => target.localPosition = CatmullRom(points, k);
            });
        }

        // The point at fraction k of the path, k spread over the segments by their straight lengths.
        static Vector3 CatmullRom(List<Vector3> aPoints, float k)
        {
            int last = aPoints.Count - 1;
            if (k >= 1 || last == 0)
            {
                return aPoints[last];
            }
            float total = 0;
            for (int i = 0; i < last; i++)
            {
                total += Vector3.Distance(aPoints[i], aPoints[i + 1]);
            }
            float distance = k * total;
            int segment = 0;
            float length = Vector3.Distance(aPoints[0], aPoints[1]);
            while (segment < last - 1 && distance > length)
            {
                distance -= length;
                segment++;
                length = Vector3.Distance(aPoints[segment], aPoints[segment + 1]);
            }
            float s = length > 0 ? Math.Min(1, distance / length) : 1;
            Vector3 p0 = aPoints[Math.Max(segment - 1, 0)];
            Vector3 p1 = aPoints[segment];
            Vector3 p2 = aPoints[segment + 1];
            Vector3 p3 = aPoints[Math.Min(segment + 2, last)];
            return 0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (s * s) + (3 * p1 - p0 - 3 * p2 + p3) * (s * s * s));
        }

        /// <summary>
        /// randomness is ignored and the swing is a fixed sine with no random element, whereas
        /// DOTween shakes in random directions.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            return Oscillate(target, strength, duration, vibrato * duration / 2, true);
        }

        /// <summary>
        /// elasticity is ignored here; in DOTween it sets how far the punch swings back past the
        /// start.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Oscillate(target, punch, duration, vibrato * duration / 2, false);
        }

        // A fading swing of the local rotation around where it was, aTurns times; a shake swings each axis out of step.
        static Tweener Oscillate(Transform aTarget, Vector3 aStrength, float aDuration, float aTurns, bool aShake)
        {
            Tweener tweener = new Tweener(aTarget, aDuration, aTweener =>
            {
                Quaternion startRotation = aTarget.localRotation;
                Vector3 start = startRotation.eulerAngles;
                return k =>
                {
                    if (k <= 0 || k >= 1)
                    {
                        aTarget.localRotation = startRotation;
                        return;
                    }
                    float angle = k * aTurns * 2 * Mathf.PI;
                    float phase = aShake ? 2.1f : 0;
                    Vector3 swing = new Vector3(aStrength.x * Mathf.Sin(angle), aStrength.y * Mathf.Sin(angle + phase), aStrength.z * Mathf.Sin(angle + 2 * phase));
                    aTarget.localRotation = Quaternion.Euler(start + swing * (1 - k));
                };
            });
            tweener.mEase = Ease.Linear;
            return tweener;
        }

        // A spiral around the start in the plane across axis: frequency turns while the radius grows to speed * duration.
        public static Tweener DOSpiral(this Transform target, float duration, Vector3 axis, SpiralMode mode, float speed, float frequency)
        {
            return new Tweener(target, duration, aTweener =>
            {
                Vector3 start = target.localPosition;
                Vector3 normal = axis.normalized;
                Vector3 u = Vector3.Cross(normal, Mathf.Abs(normal.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
                Vector3 v = Vector3.Cross(normal, u);
                return k =>
                {
                    float angle = k * frequency * 2 * Mathf.PI;
                    float radius = k * speed * duration;
                    target.localPosition = start + (u * Mathf.Cos(angle) + v * Mathf.Sin(angle)) * radius;
                };
            });
        }
    }
}
