// Stand-in for DOTween's easing math (not available here): maps elapsed fraction to eased fraction.
using System;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        private const float BackOvershoot = 1.70158f;

        /// <summary>
        /// Takes the elapsed fraction (0..1) and returns the eased fraction. OutBack goes past 1
        /// before it settles.
        /// </summary>
        public static float Evaluate(Ease ease, float time)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return time;
                case Ease.OutQuad:
                    return -time * (time - 2f);
                case Ease.InCubic:
                    return time * time * time;
                case Ease.OutCubic:
                    time -= 1f;
                    return time * time * time + 1f;
                case Ease.InOutCubic:
                    time *= 2f;
                    if (time < 1f)
                    {
                        return 0.5f * time * time * time;
                    }
                    time -= 2f;
                    return 0.5f * (time * time * time + 2f);
                case Ease.InExpo:
                    return time <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (time - 1f));
                case Ease.OutExpo:
                    return time >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * time);
                case Ease.OutBack:
                    time -= 1f;
                    return time * time * ((BackOvershoot + 1f) * time + BackOvershoot) + 1f;
                default:
                    return time;
            }
        }
    }
}
