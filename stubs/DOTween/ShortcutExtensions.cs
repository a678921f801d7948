// Stand-in for DOTween's shortcut extensions (not available here): tweens of transforms, graphics, canvas groups and materials.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenMath.Color(target, () => target.color, value => target.color = WithAlpha(target.color, value.a),
                new Color(0f, 0f, 0f, endValue), duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenMath.Float(target, () => target.alpha, value => target.alpha = value, endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return TweenMath.Color(target, () => target.color, value => target.color = WithAlpha(target.color, value.a),
                new Color(0f, 0f, 0f, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenMath.Vector(target, () => target.localScale, value => target.localScale = value, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return TweenMath.Vector(target, () => target.position,
                value => target.position = new Vector3(value.x, target.position.y, target.position.z),
                new Vector3(endValue, 0f, 0f), duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return TweenMath.Vector(target, () => target.position,
                value => target.position = new Vector3(target.position.x, target.position.y, value.z),
                new Vector3(0f, 0f, endValue), duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return TweenMath.Vector(target, () => target.localPosition,
                value => target.localPosition = new Vector3(value.x, target.localPosition.y, target.localPosition.z),
                new Vector3(endValue, 0f, 0f), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenMath.Vector(target, () => target.localPosition,
                value => target.localPosition = new Vector3(target.localPosition.x, value.y, target.localPosition.z),
                new Vector3(0f, endValue, 0f), duration);
        }

        /// <summary>
        /// Always turns the short way: unlike DOTween, whose DOLocalRotate takes an optional
        /// RotateMode, this stub has no mode parameter, so a FastBeyond360 local spin cannot be
        /// asked for.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenMath.Rotation(target, () => target.localEulerAngles, value => target.localEulerAngles = value,
                endValue, duration, RotateMode.Fast);
        }

        /// <summary>
        /// The mode must be given here, while DOTween makes it optional with Fast as the default.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return TweenMath.Rotation(target, () => target.eulerAngles, value => target.eulerAngles = value,
                endValue, duration, mode);
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }
    }
}
