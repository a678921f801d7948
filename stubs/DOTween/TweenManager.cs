// Stand-in for DOTween's update loop (not available here): advances live tweens on the engine's frame event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.Ticked += OnTicked;
            Engine.ResetDone += OnResetDone;
        }

        public static void Add(Tween tween)
        {
            _tweens.Add(tween);
        }

        public static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        /// <summary>
        /// Tweens made by callbacks during this pass wait for the next frame. A tween whose target
        /// was destroyed is killed quietly; one that throws is logged and killed, as DOTween's safe
        /// mode does.
        /// </summary>
        private static void OnTicked(float deltaTime)
        {
            Tween[] tweens = _tweens.ToArray();
            foreach (Tween tween in tweens)
            {
                if (!tween.IsActive)
                {
                    continue;
                }

                if (tween.IsTargetDestroyed)
                {
                    tween.KillTween();
                    continue;
                }

                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception exception)
                {
                    tween.KillTween();
                    Debug.LogException(exception);
                }
            }
        }

        private static void OnResetDone()
        {
            Tween[] tweens = _tweens.ToArray();
            foreach (Tween tween in tweens)
            {
                tween.KillTween();
            }
        }
    }
}
