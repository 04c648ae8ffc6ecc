// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (engine): no sound is made; what plays, from where and at what volume is kept, and playback time runs each frame so tests can read it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    /// <summary>A sound asset; a blank clip has no samples (length 0) unless made with Create.</summary>
    public class AudioClip : Object
    {
        private int m_Samples, m_Channels = 1, m_Frequency = 44100;
        private AudioDataLoadState m_LoadState = AudioDataLoadState.Loaded;

        public AudioClip() { }

        public float length => m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f;
        public int samples => m_Samples;
        public int channels => m_Channels;
        public int frequency => m_Frequency;
        public AudioDataLoadState loadState => m_LoadState;
        public bool preloadAudioData { get; set; } = true;
        public bool LoadAudioData() { m_LoadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { m_LoadState = AudioDataLoadState.Unloaded; return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, m_Samples = Math.Max(0, lengthSamples), m_Channels = channels, m_Frequency = frequency };
    }

    /// <summary>The ears of the scene; volume and pause apply to every source (a source that ignores them excepted).</summary>
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>One sound fired by PlayOneShot or PlayClipAtPoint (stand-in record for tests).</summary>
        public struct OneShot
        {
            public AudioClip clip;
            public float volume;
            public Vector3 position;
            public AudioSource source;
            public float time;
        }

        /// <summary>Every one-shot fired since start (stand-in record: tests read and clear it).</summary>
        public static readonly List<OneShot> playedOneShots = new List<OneShot>();

        private static readonly List<AudioSource> s_Active = new List<AudioSource>();

        private bool m_Playing, m_Paused;
        private double m_Position;    // seconds into the clip
        private double m_Delay;       // seconds left before a delayed play starts
        private readonly List<double> m_OneShotEnds = new List<double>();   // unscaled times at which running one-shots end
        private float m_Volume = 1f, m_Pitch = 1f;

        public AudioSource() { }

        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float panStereo { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public bool spatialize { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>True from Play until Stop, or until a non-looping clip with a length has played through; one-shots count while they last.</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing && !m_Paused) return true;
                double now = Time.unscaledTimeAsDouble;
                foreach (var end in m_OneShotEnds) if (end > now) return true;
                return false;
            }
        }

        public float time
        {
            get => (float)m_Position;
            set => m_Position = Math.Max(0f, value);
        }
        public int timeSamples
        {
            get => clip != null ? (int)(m_Position * clip.frequency) : 0;
            set => m_Position = clip != null && clip.frequency > 0 ? (double)value / clip.frequency : 0.0;
        }

        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            m_Playing = true;
            m_Paused = false;
            m_Position = 0.0;
            m_Delay = Math.Max(0f, delay);
            if (!s_Active.Contains(this)) s_Active.Add(this);
        }

        public void Stop()
        {
            m_Playing = m_Paused = false;
            m_Position = 0.0;
            m_Delay = 0.0;
            m_OneShotEnds.Clear();
        }

        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() { m_Paused = false; }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            playedOneShots.Add(new OneShot { clip = clip, volume = volume * volumeScale, position = transform != null ? transform.position : default, source = this, time = Time.unscaledTime });
            if (clip.length > 0f) m_OneShotEnds.Add(Time.unscaledTimeAsDouble + clip.length / Math.Max(0.01f, Math.Abs(pitch)));
        }

        /// <summary>As the engine does: a "One shot audio" object at the position plays the clip and is destroyed when it ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var src = go.AddComponent<AudioSource>();
            src.clip = clip;
            src.spatialBlend = 1f;
            src.volume = volume;
            src.Play();
            playedOneShots.Add(new OneShot { clip = clip, volume = volume, position = position, time = Time.unscaledTime });
            Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        private void OnDisable() => Stop();

        [ModuleInitializer]
        internal static void HookFrames() => EngineLoop.BeforeUpdate += Tick;

        /// <summary>Each frame every playing source moves on by the frame's real time times its pitch.</summary>
        private static void Tick()
        {
            float dt = Time.unscaledDeltaTime;
            for (int i = s_Active.Count - 1; i >= 0; i--)
            {
                var s = s_Active[i];
                if (!s || !s.m_Playing) { s_Active.RemoveAt(i); continue; }
                if (s.m_Paused || (AudioListener.pause && !s.ignoreListenerPause)) continue;
                if (s.m_Delay > 0.0) { s.m_Delay -= dt; continue; }
                s.m_Position += dt * s.m_Pitch;
                float len = s.clip != null ? s.clip.length : 0f;
                if (len <= 0f) continue;
                if (s.loop) s.m_Position %= len;
                else if (s.m_Position >= len) { s.Stop(); s_Active.RemoveAt(i); }
            }
        }
    }
}
