// Stand-in for DOTween's Tweener (not available here): a tween of one value from a start to an end.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        protected Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }

        /// <summary>
        /// Sets the value the tween starts from instead of the one read when it starts. float and
        /// int tweens accept any number (CanvasGroup.DOFade(...).ChangeStartValue(0)).
        /// </summary>
        public abstract Tweener ChangeStartValue(object newStartValue);

        /// <summary>
        /// Makes the given end value the start: the target jumps there at once and the tween goes
        /// back to the current value. Relative: the start is current value + given value.
        /// </summary>
        internal abstract void SetFrom(bool isRelative);
    }
}
