// Stand-in for DOTween's Tween (not available here): timing, loops and callbacks of one tween.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween is advanced by TweenManager once per engine frame. It waits out its delay, captures
    /// its start value, plays its loops, and kills itself when done (OnComplete fires after that).
    /// </summary>
    public abstract class Tween
    {
        internal float Delay;
        internal Ease Ease = Ease.OutQuad;
        internal bool IsRelative;
        internal int Loops = 1;
        internal LoopType LoopType = LoopType.Restart;
        internal TweenCallback OnUpdateCallback;
        internal TweenCallback OnCompleteCallback;

        private readonly Object _target;
        private readonly bool _hasTarget;
        private readonly float _duration;
        private float _elapsed;
        private bool _isStarted;
        private bool _isActive;

        protected Tween(Object target, float duration)
        {
            _target = target;
            _hasTarget = !ReferenceEquals(target, null);
            _duration = duration;
            _isActive = true;
            TweenManager.Add(this);
        }

        internal bool IsActive
        {
            get { return _isActive; }
        }

        /// <summary>
        /// True when the tween was made for an object that has been destroyed since (Unity null).
        /// </summary>
        internal bool IsTargetDestroyed
        {
            get { return _hasTarget && _target == null; }
        }

        /// <summary>
        /// Captures the start value; called once, when the delay is over (or on Complete).
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Sets the target to the value at the eased fraction between start (0) and end (1).
        /// </summary>
        internal abstract void Apply(float easedFraction);

        internal void Advance(float deltaTime)
        {
            if (!_isActive)
            {
                return;
            }

            _elapsed += deltaTime;
            if (_elapsed < Delay)
            {
                return;
            }

            StartOnce();

            float position = _elapsed - Delay;
            if (Loops > 0 && position >= _duration * Loops)
            {
                Finish();
                return;
            }

            GoTo(position);
            InvokeCallback(OnUpdateCallback);
        }

        internal void CompleteTween()
        {
            if (!_isActive || Loops < 0)
            {
                return;
            }

            if (IsTargetDestroyed)
            {
                KillTween();
                return;
            }

            StartOnce();
            Finish();
        }

        internal void KillTween()
        {
            if (!_isActive)
            {
                return;
            }

            _isActive = false;
            TweenManager.Remove(this);
        }

        private void StartOnce()
        {
            if (_isStarted)
            {
                return;
            }

            _isStarted = true;
            Startup();
        }

        /// <summary>
        /// Jumps to where the last loop ends (the start value again after an even number of yoyo
        /// loops), then kills the tween and fires OnComplete.
        /// </summary>
        private void Finish()
        {
            Apply(Evaluate(Loops - 1, 1f));
            InvokeCallback(OnUpdateCallback);
            KillTween();
            InvokeCallback(OnCompleteCallback);
        }

        private void GoTo(float position)
        {
            int loop = 0;
            float fraction = 1f;
            if (_duration > 0f)
            {
                loop = (int)(position / _duration);
                fraction = (position - loop * _duration) / _duration;
            }

            Apply(Evaluate(loop, fraction));
        }

        private float Evaluate(int loop, float fraction)
        {
            // A yoyo plays its odd loops backwards.
            if (LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                fraction = 1f - fraction;
            }

            return EaseManager.Evaluate(Ease, fraction);
        }

        private static void InvokeCallback(TweenCallback callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }
}
