// Stand-in for DOTween's DOTween class (not available here): generic tweens of a value through a getter and setter.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenMath.Float(null, getter, setter, endValue, duration);
        }

        /// <summary>
        /// The value is rounded to the nearest int on every step.
        /// </summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(null, getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenMath.Vector(null, getter, setter, endValue, duration);
        }
    }
}
