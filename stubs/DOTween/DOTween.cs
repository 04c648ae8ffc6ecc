// Stand-in for DOTween (DG.Tweening library): the DOTween and DOVirtual entry points and the update loop that runs every tween over frames.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal const Ease DefaultEase = Ease.OutQuad;
        static readonly List<Tween> s_Tweens = new List<Tween>();

        [ModuleInitializer]
        internal static void HookEngineLoop()
        {
            EngineLoop.BeforeUpdate += Update;
        }

        /// <summary>Runs at the start of each frame: advances every tween alive at that moment (tweens made during the update start next frame).</summary>
        static void Update()
        {
            if (s_Tweens.Count == 0)
                return;
            foreach (Tween t in s_Tweens.ToArray())
                t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            s_Tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            s_Tweens.Remove(t);
        }

        static Tweener Create<TValue>(DOGetter<TValue> getter, DOSetter<TValue> setter, TValue endValue, float duration, System.Func<TValue, TValue, float, TValue> lerp)
        {
            TValue start = default;
            var t = new Tweener { duration = duration };
            t.captureStart = () => start = getter();
            t.apply = e => setter(lerp(start, endValue, e));
            return Add(t);
        }

        /// <summary>A virtual float tween from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Create(() => startValue, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        /// <summary>Kills the tweens whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            if (targetOrId == null)
                return count;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!Equals(t.id, targetOrId) && !Equals(t.target, targetOrId))
                    continue;
                if (complete)
                    t.Complete();
                Remove(t);
                count++;
            }
            return count;
        }

        /// <summary>Kills every tween (host/ and tests call it for a fresh engine).</summary>
        public static int KillAll(bool complete = false)
        {
            int count = s_Tweens.Count;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (complete)
                    t.Complete();
                Remove(t);
            }
            return count;
        }
    }

    public static class DOVirtual
    {
        /// <summary>Tweens a virtual float and passes each value to onVirtualUpdate.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(x => onVirtualUpdate(x), from, to, duration);
        }

        /// <summary>Calls callback after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = new Tweener { delay = delay, isIndependentUpdate = ignoreTimeScale, easeType = Ease.Linear };
            return DOTween.Add(t).OnComplete(callback);
        }
    }
}
