// Stand-in for UnityEngine.Video (engine): VideoPlayer shows no frames; preparation, play state and time run each frame, and the end of the video raises loopPointReached.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }
    public enum VideoSource { VideoClip = 0, Url = 1 }

    /// <summary>A video asset; a blank clip has length 0.</summary>
    public class VideoClip : Object
    {
        public VideoClip() { }

        /// <summary>
        /// Length and frame rate are settable here, and frameCount is worked out from them (a 2.5 s
        /// clip at 30 fps gives 75 frames), whereas the engine's VideoClip reads all three from the
        /// imported file and exposes them read-only.
        /// </summary>
        public double length { get; set; }
        public double frameRate { get; set; } = 30.0;
        public ulong frameCount => (ulong)Math.Max(0.0, Math.Round(length * frameRate));
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private static readonly List<VideoPlayer> s_Busy = new List<VideoPlayer>();

        private bool m_Playing, m_Paused, m_Prepared, m_Preparing;
        private readonly Dictionary<ushort, float> m_Volumes = new Dictionary<ushort, float>();
        private readonly Dictionary<ushort, bool> m_Mutes = new Dictionary<ushort, bool>();

        public VideoPlayer() { }

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;

        public VideoSource source { get; set; }
        public VideoClip clip { get; set; }
        public string url { get; set; } = "";
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public VideoRenderMode renderMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isPrepared => m_Prepared;
        public double time { get; set; }
        /// <summary>The clip's length in seconds; a url video has no known length here (0).</summary>
        public double length => source == VideoSource.VideoClip && clip != null ? clip.length : 0.0;
        /// <summary>
        /// Without a clip the rate reads 30, so a url video counts frames at 30 per second here,
        /// while the engine reports the url video's own rate once prepared.
        /// </summary>
        public double frameRate => clip != null ? clip.frameRate : 30.0;
        public ulong frameCount => clip != null ? clip.frameCount : 0UL;
        public long frame
        {
            get => (long)Math.Floor(time * frameRate);
            set => time = value / frameRate;
        }

        public void Prepare()
        {
            if (m_Prepared || m_Preparing) return;
            m_Preparing = true;
            Track();
        }

        public void Play()
        {
            if (!m_Prepared) Prepare();
            m_Playing = true;
            m_Paused = false;
            Track();
        }

        public void Pause()
        {
            if (!m_Prepared) Prepare();
            m_Playing = true;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = m_Paused = m_Prepared = m_Preparing = false;
            time = 0.0;
            s_Busy.Remove(this);
        }

        public void SetDirectAudioVolume(ushort trackIndex, float volume) => m_Volumes[trackIndex] = Mathf.Clamp01(volume);
        public float GetDirectAudioVolume(ushort trackIndex) => m_Volumes.TryGetValue(trackIndex, out var v) ? v : 1f;
        public void SetDirectAudioMute(ushort trackIndex, bool mute) => m_Mutes[trackIndex] = mute;
        public bool GetDirectAudioMute(ushort trackIndex) => m_Mutes.TryGetValue(trackIndex, out var m) && m;

        private void Track() { if (!s_Busy.Contains(this)) s_Busy.Add(this); }

        private void OnEnable()
        {
            if (playOnAwake) Play();
        }

        private void OnDisable() => Stop();

        [ModuleInitializer]
        internal static void HookFrames() => EngineLoop.BeforeUpdate += Tick;

        /// <summary>Each frame: a preparing player becomes prepared (prepareCompleted, then started if playing);
        /// a playing one moves on by the frame's time and at its end raises loopPointReached and loops or stops (a length-0 video ends on its first frame).</summary>
        private static void Tick()
        {
            foreach (var v in s_Busy.ToArray())
            {
                if (!v) { s_Busy.Remove(v); continue; }
                // Preparation here always completes on the frame after Prepare or Play, with no
                // loading delay and no failure, while the engine may take several frames and can
                // raise errorReceived instead.
                if (v.m_Preparing)
                {
                    v.m_Preparing = false;
                    v.m_Prepared = true;
                    v.prepareCompleted?.Invoke(v);
                    if (v.m_Playing && !v.m_Paused) v.started?.Invoke(v);
                    continue;
                }
                if (!v.m_Playing) { s_Busy.Remove(v); continue; }
                if (v.m_Paused) continue;
                v.time += Time.deltaTime * v.playbackSpeed;
                double len = v.length;
                if (v.time < len) continue;
                if (v.isLooping)
                {
                    v.time = len > 0.0 ? v.time % len : 0.0;
                    v.loopPointReached?.Invoke(v);
                }
                else
                {
                    v.m_Playing = v.m_Paused = false;
                    v.time = len;
                    s_Busy.Remove(v);
                    v.loopPointReached?.Invoke(v);
                }
            }
        }
    }
}
