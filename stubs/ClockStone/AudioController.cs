// Stand-in for ClockStone.AudioController, AudioCategory, AudioItem and AudioSubItem (Audio Toolkit): no sound is made; each Play makes a live AudioObject that tracks its id, category, volume, fades and play state so tests can read what plays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClockStone
{
    [Serializable]
    public class AudioSubItem
    {
        public AudioClip Clip;
        public float Volume = 1f;
    }

    [Serializable]
    public class AudioItem
    {
        public enum LoopMode { DoNotLoop = 0, LoopSubitem = 1, LoopSequence = 2, PlayRandomSequence = 3 }

        public string Name = "";
        public LoopMode Loop;
        public float Volume = 1f;
        public AudioSubItem[] subItems = new AudioSubItem[0];
        [NonSerialized] internal AudioCategory m_Category;

        public AudioCategory category => m_Category;
    }

    [Serializable]
    public class AudioCategory
    {
        public string Name = "";
        public float Volume = 1f;
        public AudioItem[] AudioItems = new AudioItem[0];
        [NonSerialized] internal AudioController m_Controller;

        public AudioController audioController => m_Controller;
        /// <summary>The category's volume times its controller's volume.</summary>
        public float VolumeTotal => Volume * (m_Controller != null ? m_Controller.Volume : 1f);
    }

    /// <summary>The toolkit's controller: categories of audio items, played by id through static calls.
    /// Items come from AudioCategories (of this controller and the additional ones); an id no category holds still plays, without a clip, until stopped.
    /// Music and ambience are one object each: a new one replaces the old.</summary>
    public class AudioController : SingletonMonoBehaviour<AudioController>
    {
        public AudioCategory[] AudioCategories = new AudioCategory[0];
        public bool isAdditionalAudioController;
        public bool Persistent;
        public float musicCrossFadeTime;
        public float ambienceSoundCrossFadeTime;

        private float m_Volume = 1f;
        private bool m_MusicEnabled = true, m_AmbienceEnabled = true, m_SoundMuted;

        private static readonly List<AudioController> s_Additional = new List<AudioController>();
        private static float s_GlobalVolume = 1f;
        internal static AudioObject s_Music, s_Ambience;

        public AudioController() { }

        public override bool isSingletonObject => !isAdditionalAudioController;

        protected override void Awake()
        {
            base.Awake();
            if (Persistent) DontDestroyOnLoad(gameObject);
            LinkCategories();
        }

        private void LinkCategories()
        {
            if (AudioCategories == null) return;
            foreach (var c in AudioCategories)
            {
                if (c == null) continue;
                c.m_Controller = this;
                if (c.AudioItems != null) foreach (var i in c.AudioItems) if (i != null) i.m_Category = c;
            }
        }

        /// <summary>Volume of every category of this controller.</summary>
        public float Volume
        {
            get => m_Volume;
            set { m_Volume = Mathf.Clamp01(value); AudioObject.RefreshAll(); }
        }

        public bool musicEnabled
        {
            get => m_MusicEnabled;
            set { m_MusicEnabled = value; if (!value && s_Music) s_Music.Stop(); }
        }

        public bool ambienceSoundEnabled
        {
            get => m_AmbienceEnabled;
            set { m_AmbienceEnabled = value; if (!value && s_Ambience) s_Ambience.Stop(); }
        }

        public bool soundMuted
        {
            get => m_SoundMuted;
            set { m_SoundMuted = value; AudioObject.RefreshAll(); }
        }

        // ---- additional controllers ----
        public static void AddAdditionalAudioController(AudioController controller)
        {
            if (controller == null || s_Additional.Contains(controller)) return;
            controller.LinkCategories();
            s_Additional.Add(controller);
        }

        public static void RemoveAdditionalAudioController(AudioController controller) => s_Additional.Remove(controller);

        private static IEnumerable<AudioController> Controllers()
        {
            var main = DoesInstanceExist();
            if (main != null) yield return main;
            foreach (var c in s_Additional.ToArray()) if (c != null && c != main) yield return c;
        }

        // ---- lookup ----
        public static AudioCategory GetCategory(string name)
        {
            foreach (var ctl in Controllers())
                if (ctl.AudioCategories != null)
                    foreach (var c in ctl.AudioCategories)
                        if (c != null && c.Name == name) return c;
            return null;
        }

        public static AudioItem GetAudioItem(string audioID)
        {
            foreach (var ctl in Controllers())
                if (ctl.AudioCategories != null)
                    foreach (var c in ctl.AudioCategories)
                        if (c?.AudioItems != null)
                            foreach (var i in c.AudioItems)
                                if (i != null && i.Name == audioID) return i;
            return null;
        }

        /// <summary>Sets a category's volume; with no category asset loaded, a category of that name is made on first use.</summary>
        public static void SetCategoryVolume(string name, float volume)
        {
            var c = GetCategory(name);
            // The toolkit logs a warning and changes nothing when no category has this name; this
            // stub instead adds a category of that name to the main controller.
            if (c == null)
            {
                var ctl = Instance;
                c = new AudioCategory { Name = name, m_Controller = ctl };
                var list = new List<AudioCategory>(ctl.AudioCategories ?? new AudioCategory[0]) { c };
                ctl.AudioCategories = list.ToArray();
            }
            c.Volume = Mathf.Clamp01(volume);
            AudioObject.RefreshAll();
        }

        public static float GetCategoryVolume(string name) => GetCategory(name)?.Volume ?? 0f;

        public static void SetGlobalVolume(float volume) { s_GlobalVolume = Mathf.Clamp01(volume); AudioObject.RefreshAll(); }
        public static float GetGlobalVolume() => s_GlobalVolume;

        // ---- play ----
        public static AudioObject Play(string audioID) => Spawn(audioID, 1f, 0f, 0f, null, null);
        public static AudioObject Play(string audioID, float volume, float delay = 0f, float startTime = 0f) => Spawn(audioID, volume, delay, startTime, null, null);
        public static AudioObject Play(string audioID, Transform parentObj) => Spawn(audioID, 1f, 0f, 0f, parentObj, null);
        public static AudioObject Play(string audioID, Transform parentObj, float volume, float delay = 0f, float startTime = 0f) => Spawn(audioID, volume, delay, startTime, parentObj, null);
        public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null) => Spawn(audioID, 1f, 0f, 0f, parentObj, worldPosition);
        public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj, float volume, float delay = 0f, float startTime = 0f) => Spawn(audioID, volume, delay, startTime, parentObj, worldPosition);

        /// <summary>Makes the AudioObject: a GameObject named after the id, under parentObj (it follows it) or at the world position.</summary>
        internal static AudioObject Spawn(string audioID, float volume, float delay, float startTime, Transform parent, Vector3? position)
        {
            var ctl = Instance;
            if (ctl.m_SoundMuted) return null;
            var go = new GameObject("AudioObject:" + audioID);
            if (parent != null) go.transform.SetParent(parent, false);
            if (position.HasValue) go.transform.position = position.Value;
            else if (parent != null) go.transform.localPosition = Vector3.zero;
            go.AddComponent<AudioSource>().playOnAwake = false;
            var obj = go.AddComponent<AudioObject>();
            // An id that no category holds still gets a live object here, with a null item,
            // whereas the toolkit logs a warning and returns null.
            obj.Setup(audioID, GetAudioItem(audioID), volume);
            obj.Play(delay);
            if (startTime > 0f) obj.audioTime = startTime;
            return obj;
        }

        public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f) => PlayMusicAt(audioID, volume, delay, startTime, null, null);
        public static AudioObject PlayMusic(string audioID, Transform parentObj, float volume = 1f, float delay = 0f, float startTime = 0f) => PlayMusicAt(audioID, volume, delay, startTime, parentObj, null);
        public static AudioObject PlayMusic(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1f, float delay = 0f, float startTime = 0f) => PlayMusicAt(audioID, volume, delay, startTime, parentObj, worldPosition);

        private static AudioObject PlayMusicAt(string audioID, float volume, float delay, float startTime, Transform parent, Vector3? position)
        {
            var ctl = Instance;
            if (!ctl.m_MusicEnabled) return null;
            if (s_Music) s_Music.Stop(ctl.musicCrossFadeTime);
            // Music without a parent plays under the controller, so a level scene's unload doesn't end it.
            s_Music = Spawn(audioID, volume, delay, startTime, parent ?? ctl.transform, position);
            if (s_Music && ctl.musicCrossFadeTime > 0f) s_Music.FadeIn(ctl.musicCrossFadeTime);
            return s_Music;
        }

        public static bool StopMusic() => StopMusic(0f);
        public static bool StopMusic(float fadeOut)
        {
            if (!s_Music) return false;
            s_Music.Stop(fadeOut);
            s_Music = null;
            return true;
        }

        public static bool PauseMusic(float fadeOut = 0f) { if (!s_Music) return false; s_Music.Pause(fadeOut); return true; }
        public static bool UnpauseMusic(float fadeIn = 0f) { if (!s_Music) return false; s_Music.Unpause(fadeIn); return true; }
        public static bool IsMusicPaused() => s_Music && s_Music.IsPaused();
        public static AudioObject GetCurrentMusic() => s_Music ? s_Music : null;

        public static AudioObject PlayAmbienceSound(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
        {
            var ctl = Instance;
            if (!ctl.m_AmbienceEnabled) return null;
            if (s_Ambience) s_Ambience.Stop(ctl.ambienceSoundCrossFadeTime);
            // Like the music, the ambience plays under the controller, so a level scene's unload doesn't end it.
            s_Ambience = Spawn(audioID, volume, delay, startTime, ctl.transform, null);
            if (s_Ambience && ctl.ambienceSoundCrossFadeTime > 0f) s_Ambience.FadeIn(ctl.ambienceSoundCrossFadeTime);
            return s_Ambience;
        }

        public static bool StopAmbienceSound() => StopAmbienceSound(0f);
        public static bool StopAmbienceSound(float fadeOut)
        {
            if (!s_Ambience) return false;
            s_Ambience.Stop(fadeOut);
            s_Ambience = null;
            return true;
        }

        public static AudioObject GetCurrentAmbienceSound() => s_Ambience ? s_Ambience : null;

        // ---- stop, pause, query ----
        public static bool Stop(string audioID) => Stop(audioID, 0f);
        public static bool Stop(string audioID, float fadeOut)
        {
            bool any = false;
            foreach (var o in GetPlayingAudioObjects(audioID, true)) { o.Stop(fadeOut); any = true; }
            return any;
        }

        public static void StopAll() => StopAll(0f);
        public static void StopAll(float fadeOut)
        {
            StopMusic(fadeOut);
            StopAmbienceSound(fadeOut);
            foreach (var o in AudioObject.Live()) o.Stop(fadeOut);
        }

        public static void StopCategory(string categoryName, float fadeOut = 0f)
        {
            foreach (var o in AudioObject.Live()) if (o.category != null && o.category.Name == categoryName) o.Stop(fadeOut);
        }

        public static void PauseAll(float fadeOut = 0f) { foreach (var o in AudioObject.Live()) o.Pause(fadeOut); }
        public static void UnpauseAll(float fadeIn = 0f) { foreach (var o in AudioObject.Live()) o.Unpause(fadeIn); }

        public static bool IsPlaying(string audioID) => GetPlayingAudioObjects(audioID, false).Count > 0;

        public static List<AudioObject> GetPlayingAudioObjects(string audioID, bool includePausedAudio = false)
        {
            var result = new List<AudioObject>();
            foreach (var o in AudioObject.Live())
                if (o.audioID == audioID && (o.IsPlaying() || (includePausedAudio && o.IsPaused()))) result.Add(o);
            return result;
        }

        public static List<AudioObject> GetPlayingAudioObjects(bool includePausedAudio = false)
        {
            var result = new List<AudioObject>();
            foreach (var o in AudioObject.Live())
                if (o.IsPlaying() || (includePausedAudio && o.IsPaused())) result.Add(o);
            return result;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            s_Additional.Remove(this);
        }
    }
}
