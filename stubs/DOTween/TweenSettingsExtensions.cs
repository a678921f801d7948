// Stand-in for DOTween's TweenSettingsExtensions (not available here): chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.Ease = ease;
            return t;
        }

        /// <summary>
        /// The start value is read when the delay is over, not when the tween is made.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        /// <summary>Time is never scaled here, so unscaled updates change nothing.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t;
        }

        /// <summary>
        /// The end value becomes start value + given value.
        /// </summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.IsRelative = true;
            return t;
        }

        /// <summary>
        /// A negative count loops forever. Yoyo plays every second loop backwards.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.Loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.LoopType = loopType;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnUpdateCallback = action;
            return t;
        }

        /// <summary>
        /// Fires after the last loop, or on Complete(); not when the tween is killed.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }

        public static Tweener From(this Tweener t)
        {
            t.SetFrom(false);
            return t;
        }

        public static Tweener From(this Tweener t, bool isRelative)
        {
            t.SetFrom(isRelative);
            return t;
        }
    }
}
