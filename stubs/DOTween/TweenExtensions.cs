// Stand-in for DOTween's TweenExtensions (not available here): controls that accept a null tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is; OnComplete does not fire.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.KillTween();
            }
        }

        /// <summary>
        /// Jumps to the end (after all loops) and fires OnComplete. Does nothing for a finished,
        /// killed or endlessly looping tween.
        /// </summary>
        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.CompleteTween();
            }
        }

        /// <summary>
        /// True from creation (delay included) until the tween finishes or is killed.
        /// </summary>
        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.IsActive;
        }
    }
}
