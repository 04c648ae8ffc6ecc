// Stand-in for DOTween (DG.Tweening library): Tween and Tweener, the callback and getter/setter delegates, and the chained settings the game calls.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>A running animation: waits its delay, captures its start value, then eases towards its end value each update.</summary>
    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float delay;
        internal float duration;
        internal Ease easeType = DOTween.DefaultEase;
        internal float easeOvershoot = EaseManager.DefaultOvershoot;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;

        // The start value is captured when the tween starts (after its delay); apply writes the eased fraction.
        internal Action captureStart;
        internal Action<float> apply;

        internal bool active = true;
        internal bool started;
        internal bool completed;
        float _delayElapsed;
        float _elapsed;

        /// <summary>Advances by dt seconds; a tween whose target was destroyed is killed.</summary>
        internal void Advance(float dt)
        {
            if (!active)
                return;
            if (target is UnityEngine.Object o && o == null)
            {
                DOTween.Remove(this);
                return;
            }
            if (_delayElapsed < delay)
            {
                _delayElapsed += dt;
                if (_delayElapsed < delay)
                    return;
                dt = _delayElapsed - delay;
            }
            try
            {
                if (!started)
                {
                    started = true;
                    captureStart?.Invoke();
                }
                _elapsed = Math.Min(_elapsed + dt, duration);
                apply?.Invoke(duration > 0f ? EaseManager.Evaluate(easeType, _elapsed / duration, easeOvershoot) : 1f);
                if (_elapsed >= duration)
                    Complete();
            }
            catch (Exception e)
            {
                // As the library's safe mode does: a failing setter or callback kills the tween and is reported.
                Debug.LogWarning("DOTween: an error inside a tween was taken care of and the tween killed: " + e);
                DOTween.Remove(this);
            }
        }

        /// <summary>Jumps to the end value and fires OnComplete once, then the tween is killed (auto-kill).</summary>
        internal void Complete()
        {
            if (completed || !active)
                return;
            if (!started)
            {
                started = true;
                captureStart?.Invoke();
            }
            if (_elapsed < duration)
            {
                _elapsed = duration;
                apply?.Invoke(1f);
            }
            completed = true;
            DOTween.Remove(this);
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener() { }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.easeType = ease;
            t.easeOvershoot = overshoot;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Yield this in a coroutine to wait until the tween completes or is killed.</summary>
        public static IEnumerator WaitForCompletion(this Tween t)
        {
            while (t.active)
                yield return null;
        }
    }
}
