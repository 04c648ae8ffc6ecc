// Stand-in for UnityEngine.Playables (engine): PlayableDirector plays a PlayableAsset's timeline as a clock only (no tracks are evaluated); time runs each frame and a finished director holds, loops or stops by its wrap mode.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }
    public enum DirectorUpdateMode { DSPClock = 0, GameTime = 1, UnscaledGameTime = 2, Manual = 3 }

    /// <summary>An asset a director can play; only its duration matters here (subclasses give it; the base has no end, as the engine's default).</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration => double.PositiveInfinity;
    }

    public class PlayableDirector : Behaviour
    {
        private static readonly List<PlayableDirector> s_Playing = new List<PlayableDirector>();

        private PlayState m_State = PlayState.Paused;
        private bool m_Active;        // between Play and Stop (paused or playing)
        private List<Binding> m_Bindings = new List<Binding>();

        [Serializable]
        private sealed class Binding { public Object key, value; }

        public PlayableDirector() { }

        public PlayableAsset playableAsset { get; set; }
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public bool playOnAwake { get; set; } = true;
        public double initialTime { get; set; }
        public double time { get; set; }
        /// <summary>The asset's length in seconds; 0 without an asset.</summary>
        public double duration => playableAsset != null ? playableAsset.duration : 0.0;
        public PlayState state => m_State;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            if (!m_Active) time = initialTime;
            m_Active = true;
            m_State = PlayState.Playing;
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
            played?.Invoke(this);
        }

        public void Play(PlayableAsset asset)
        {
            if (asset != playableAsset) { Stop(); playableAsset = asset; }
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        /// <summary>Ends playback; time goes back to initialTime.</summary>
        public void Stop()
        {
            bool was = m_Active;
            m_Active = false;
            m_State = PlayState.Paused;
            time = initialTime;
            s_Playing.Remove(this);
            if (was) stopped?.Invoke(this);
        }

        public void Pause()
        {
            if (!m_Active || m_State == PlayState.Paused) return;
            m_State = PlayState.Paused;
            paused?.Invoke(this);
        }

        public void Resume()
        {
            if (!m_Active) { Play(); return; }
            m_State = PlayState.Playing;
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
        }

        /// <summary>Applies the timeline at the current time: nothing to apply here.</summary>
        public void Evaluate() { }

        public void SetGenericBinding(Object key, Object value)
        {
            if (ReferenceEquals(key, null)) return;
            foreach (var b in m_Bindings) if (ReferenceEquals(b.key, key)) { b.value = value; return; }
            m_Bindings.Add(new Binding { key = key, value = value });
        }

        public Object GetGenericBinding(Object key)
        {
            foreach (var b in m_Bindings) if (ReferenceEquals(b.key, key)) return b.value;
            return null;
        }

        private void OnEnable()
        {
            if (playOnAwake && playableAsset != null && !m_Active) Play();
        }

        private void OnDisable()
        {
            if (m_Active) Stop();
        }

        [ModuleInitializer]
        internal static void HookFrames() => EngineLoop.BeforeUpdate += Tick;

        /// <summary>Each frame a playing director moves on by the frame's time; at the end it holds, loops, or (None) stops and raises stopped.</summary>
        private static void Tick()
        {
            foreach (var d in s_Playing.ToArray())
            {
                if (!d || !d.m_Active || d.m_State != PlayState.Playing) { s_Playing.Remove(d); continue; }
                switch (d.timeUpdateMode)
                {
                    case DirectorUpdateMode.Manual: continue;
                    case DirectorUpdateMode.GameTime: d.time += Time.deltaTime; break;
                    default: d.time += Time.unscaledDeltaTime; break;
                }
                double len = d.duration;
                if (d.time < len) continue;
                switch (d.extrapolationMode)
                {
                    case DirectorWrapMode.Hold: d.time = len; break;
                    case DirectorWrapMode.Loop: d.time = len > 0.0 ? d.time % len : 0.0; break;
                    default:
                        // The engine stops the graph at the end; time stays at the end so callers that poll time see it reached.
                        d.m_Active = false;
                        d.m_State = PlayState.Paused;
                        d.time = len;
                        s_Playing.Remove(d);
                        d.stopped?.Invoke(d);
                        break;
                }
            }
        }
    }
}
