// Stand-in for DOTween's TweenerCore (not available here): tweens a value of type T through a getter and setter.
using System;
using System.Globalization;

namespace DG.Tweening
{
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private T _startValue;
        private T _endValue;
        private bool _hasStartValue;

        /// <param name="lerp">Value between start and end at an eased fraction (may be outside 0..1).</param>
        /// <param name="add">Sum of two values, for relative tweens.</param>
        public ValueTweener(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add) : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            _add = add;
        }

        public override Tweener ChangeStartValue(object newStartValue)
        {
            if (newStartValue is T)
            {
                _startValue = (T)newStartValue;
            }
            else
            {
                // Converting a value of another type, such as an int given to a float tween, is
                // this stub's own behaviour; DOTween logs an error for a wrong start value type
                // and leaves the tween unchanged.
                _startValue = (T)Convert.ChangeType(newStartValue, typeof(T), CultureInfo.InvariantCulture);
            }

            _hasStartValue = true;
            return this;
        }

        internal override void SetFrom(bool isRelative)
        {
            T current = _getter();
            T from = isRelative ? _add(current, _endValue) : _endValue;
            _startValue = from;
            _endValue = current;
            _hasStartValue = true;
            _setter(from);
        }

        internal override void Startup()
        {
            if (!_hasStartValue)
            {
                _startValue = _getter();
            }

            if (IsRelative)
            {
                _endValue = _add(_startValue, _endValue);
            }
        }

        internal override void Apply(float easedFraction)
        {
            _setter(_lerp(_startValue, _endValue, easedFraction));
        }
    }
}
