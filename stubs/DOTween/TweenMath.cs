// Stand-in for DOTween's value plugins (not available here): builds float, Vector3, rotation and colour tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenMath
    {
        public static Tweener Float(UnityEngine.Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(target, getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener Vector(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, getter, setter, endValue, duration, LerpVector, AddVector);
        }

        /// <summary>
        /// Tweens Euler angles. Fast turns each axis the short way (at most 180 degrees);
        /// FastBeyond360 turns by the full difference, so 2000 degrees spin several times.
        /// </summary>
        public static Tweener Rotation(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Vector3, Vector3, float, Vector3> lerp = LerpVector;
            if (mode == RotateMode.Fast)
            {
                lerp = (a, b, t) => new Vector3(
                    a.x + Mathf.DeltaAngle(a.x, b.x) * t,
                    a.y + Mathf.DeltaAngle(a.y, b.y) * t,
                    a.z + Mathf.DeltaAngle(a.z, b.z) * t);
            }

            return new ValueTweener<Vector3>(target, getter, setter, endValue, duration, lerp, AddVector);
        }

        /// <summary>
        /// Tweens a colour whose setter is expected to use only the alpha (DOFade).
        /// </summary>
        public static Tweener Color(UnityEngine.Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        /// <summary>Unclamped: eases such as OutBack go past the end.</summary>
        private static Vector3 LerpVector(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        private static Vector3 AddVector(Vector3 a, Vector3 b)
        {
            return a + b;
        }
    }
}
