// Stand-in for ClockStone.AudioObject (Audio Toolkit): one playing instance of an audio item, on its own GameObject with an AudioSource; volume, fades, pause and end of play run over frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClockStone
{
    public delegate void AudioEventDelegate(AudioObject audioObject);

    public class AudioObject : MonoBehaviour
    {
        private static readonly List<AudioObject> s_Live = new List<AudioObject>();

        private string m_AudioID = "";
        private AudioItem m_Item;
        private AudioSubItem m_SubItem;
        private float m_Volume = 1f;          // the play call's volume times the item's and sub-item's
        private float m_Fade = 1f, m_FadeFrom = 1f, m_FadeTo = 1f, m_FadeTime, m_FadeElapsed;
        private bool m_Fading, m_StopAfterFade, m_PauseAfterFade;
        private bool m_Playing, m_Paused, m_Stopped;
        private bool m_Completed;

        public AudioObject() { }

        /// <summary>The game's form (VelocityFX): a sound described for a parent but not yet played on any object,
        /// so it is not initialized until played.</summary>
        public AudioObject(Transform parent, string audioID, List<string> tags, bool playNow, bool loop, int priority, int delay)
        {
            m_AudioID = audioID ?? "";
        }

        /// <summary>Called when the audio has played to its end (not when stopped).</summary>
        public AudioEventDelegate completelyPlayedDelegate;
        /// <summary>Called when the object is done, played to its end or stopped (the game's callers set it).</summary>
        public AudioEventDelegate onFinish;

        public bool IsInitialized() => m_Playing && !m_Stopped;
        public AudioSource activeSFX => primaryAudioSource;
        public void SetVolume(float value) => volume = value;

        public string audioID => m_AudioID;
        public AudioItem audioItem => m_Item;
        public AudioSubItem subItem => m_SubItem;
        public AudioCategory category => m_Item?.category;
        public AudioSource primaryAudioSource => GetComponent<AudioSource>();

        /// <summary>The object's own volume (play volume times item and sub-item volume).</summary>
        public float volume
        {
            get => m_Volume;
            set { m_Volume = value; Apply(); }
        }

        /// <summary>What the source plays at: own volume, current fade, category, controller and global volume.</summary>
        public float volumeTotal
        {
            get
            {
                float v = m_Volume * m_Fade * AudioController.GetGlobalVolume();
                var c = category;
                if (c != null) v *= c.VolumeTotal;
                var ctl = AudioController.DoesInstanceExist();
                if (ctl != null && ctl.soundMuted) v = 0f;
                return v;
            }
        }

        public float clipLength => m_SubItem?.Clip != null ? m_SubItem.Clip.length : 0f;
        public float audioTime
        {
            get => primaryAudioSource != null ? primaryAudioSource.time : 0f;
            set { if (primaryAudioSource != null) primaryAudioSource.time = value; }
        }

        internal static IEnumerable<AudioObject> Live()
        {
            s_Live.RemoveAll(o => !o);
            return s_Live.ToArray();
        }

        internal static void RefreshAll() { foreach (var o in Live()) o.Apply(); }

        internal void Setup(string id, AudioItem item, float playVolume)
        {
            m_AudioID = id ?? "";
            m_Item = item;
            // Always takes the first sub-item, so an item with several sub-items never varies.
            // Audio Toolkit picks a sub-item according to the item's pick mode, such as random or
            // sequence.
            m_SubItem = item?.subItems != null && item.subItems.Length > 0 ? item.subItems[0] : null;
            m_Volume = playVolume * (item?.Volume ?? 1f) * (m_SubItem?.Volume ?? 1f);
            var src = primaryAudioSource;
            if (src != null)
            {
                src.clip = m_SubItem?.Clip;
                src.loop = item != null && item.Loop != AudioItem.LoopMode.DoNotLoop;
            }
            if (!s_Live.Contains(this)) s_Live.Add(this);
        }

        private void Apply()
        {
            var src = primaryAudioSource;
            if (src != null) src.volume = volumeTotal;
        }

        public void Play(float delay = 0f)
        {
            m_Playing = true;
            m_Paused = m_Stopped = m_Completed = false;
            if (!s_Live.Contains(this)) s_Live.Add(this);
            Apply();
            var src = primaryAudioSource;
            if (src != null) { if (delay > 0f) src.PlayDelayed(delay); else src.Play(); }
        }

        public void Stop() => Stop(0f);
        public void Stop(float fadeOutLength) => Stop(fadeOutLength, 0f);
        /// <summary>
        /// startToFadeTime is ignored here, so a fade-out starts at once. In Audio Toolkit it is
        /// the delay before the fade begins.
        /// </summary>
        public void Stop(float fadeOutLength, float startToFadeTime)
        {
            if (m_Stopped) return;
            if (fadeOutLength > 0f && m_Playing && !m_Paused)
            {
                StartFade(0f, fadeOutLength);
                m_StopAfterFade = true;
                return;
            }
            Finish();
        }

        /// <summary>Ends the object and removes it, as the toolkit returns it to its pool.</summary>
        private void Finish()
        {
            if (!m_Stopped) onFinish?.Invoke(this);
            m_Stopped = true;
            m_Playing = m_Paused = m_Fading = false;
            var src = primaryAudioSource;
            if (src != null) src.Stop();
            s_Live.Remove(this);
            if (AudioController.s_Music == this) AudioController.s_Music = null;
            if (AudioController.s_Ambience == this) AudioController.s_Ambience = null;
            if (gameObject != null) Destroy(gameObject);
        }

        public void DestroyAudioObject() => Finish();

        public void FadeIn(float fadeInTime)
        {
            m_Fade = 0f;
            StartFade(1f, fadeInTime);
        }

        public void FadeOut(float fadeOutLength) => StartFade(0f, fadeOutLength);

        private void StartFade(float to, float time)
        {
            m_FadeFrom = m_Fade;
            m_FadeTo = to;
            m_FadeTime = Mathf.Max(0f, time);
            m_FadeElapsed = 0f;
            m_Fading = true;
            m_StopAfterFade = m_PauseAfterFade = false;
            if (m_FadeTime <= 0f) Step(0f);
            else Apply();
        }

        public void Pause(float fadeOutTime = 0f)
        {
            if (!m_Playing || m_Paused) return;
            if (fadeOutTime > 0f) { StartFade(0f, fadeOutTime); m_PauseAfterFade = true; return; }
            m_Paused = true;
            primaryAudioSource?.Pause();
        }

        public void Unpause(float fadeInTime = 0f)
        {
            if (!m_Paused) return;
            m_Paused = false;
            primaryAudioSource?.UnPause();
            if (fadeInTime > 0f) FadeIn(fadeInTime);
            else { m_Fade = 1f; m_Fading = false; Apply(); }
        }

        public bool IsPlaying() => m_Playing && !m_Paused && !m_Stopped;
        public bool IsPaused() => m_Paused && !m_Stopped;
        public bool isFadingOut => m_Fading && m_FadeTo < m_FadeFrom;
        public bool isFadingIn => m_Fading && m_FadeTo > m_FadeFrom;

        private void Step(float dt)
        {
            if (!m_Fading) return;
            m_FadeElapsed += dt;
            float t = m_FadeTime > 0f ? Mathf.Clamp01(m_FadeElapsed / m_FadeTime) : 1f;
            m_Fade = Mathf.Lerp(m_FadeFrom, m_FadeTo, t);
            Apply();
            if (t < 1f) return;
            m_Fading = false;
            if (m_StopAfterFade) Finish();
            else if (m_PauseAfterFade) { m_PauseAfterFade = false; m_Paused = true; primaryAudioSource?.Pause(); }
        }

        // Fades run on real time; a clip that ends (not looping) reports completion and the object goes away.
        private void Update()
        {
            if (m_Stopped) return;
            if (!m_Paused) Step(Time.unscaledDeltaTime);
            if (m_Stopped || !m_Playing || m_Paused) return;
            var src = primaryAudioSource;
            if (src != null && src.clip != null && src.clip.length > 0f && !src.loop && !src.isPlaying && !m_Completed)
            {
                m_Completed = true;
                completelyPlayedDelegate?.Invoke(this);
                Finish();
            }
        }

        private void OnDestroy()
        {
            s_Live.Remove(this);
        }
    }
}
