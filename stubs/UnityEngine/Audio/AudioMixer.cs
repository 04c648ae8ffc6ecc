// Stand-in for UnityEngine.Audio.AudioMixer, AudioMixerGroup and AudioMixerSnapshot (engine): nothing is mixed; exposed parameters keep their values, groups and snapshots are found by name, and the mixer remembers which snapshot it moved to.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public enum AudioMixerUpdateMode { Normal = 0, UnscaledTime = 1 }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();
        private readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        public AudioMixer() { }

        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerUpdateMode updateMode { get; set; }

        /// <summary>The snapshot the mixer last moved to (stand-in record: set by TransitionTo and TransitionToSnapshots).</summary>
        public AudioMixerSnapshot CurrentSnapshot { get; internal set; }
        /// <summary>The length of the last snapshot transition in seconds (stand-in record).</summary>
        public float CurrentTransitionTime { get; internal set; }

        /// <summary>Sets an exposed parameter; every name counts as exposed, as no mixer asset is read.</summary>
        public bool SetFloat(string name, float value)
        {
            if (string.IsNullOrEmpty(name)) return false;
            m_Floats[name] = value;
            return true;
        }

        /// <summary>The value last set for that parameter; false (and 0) when it was never set.</summary>
        public bool GetFloat(string name, out float value)
        {
            if (name != null && m_Floats.TryGetValue(name, out value)) return true;
            value = 0f;
            return false;
        }

        public bool ClearFloat(string name) => name != null && m_Floats.Remove(name);

        /// <summary>The snapshot of that name, made on first request (no mixer asset lists them).</summary>
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            foreach (var s in m_Snapshots) if (s.name == name) return s;
            var snap = new AudioMixerSnapshot { name = name ?? "" };
            snap.m_Mixer = this;
            m_Snapshots.Add(snap);
            return snap;
        }

        /// <summary>Groups whose path contains subPath; the Master group always exists and a named group is made on first request.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            Group("Master");
            var result = new List<AudioMixerGroup>();
            foreach (var g in m_Groups)
                if (string.IsNullOrEmpty(subPath) || g.name.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0) result.Add(g);
            if (result.Count == 0)
            {
                int slash = subPath.LastIndexOf('/');
                result.Add(Group(slash >= 0 ? subPath.Substring(slash + 1) : subPath));
            }
            return result.ToArray();
        }

        private AudioMixerGroup Group(string name)
        {
            foreach (var g in m_Groups) if (g.name == name) return g;
            var group = new AudioMixerGroup { name = name };
            group.m_Mixer = this;
            m_Groups.Add(group);
            return group;
        }

        /// <summary>Blends to several snapshots; the one with the largest weight counts as current.</summary>
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            if (snapshots == null || snapshots.Length == 0) return;
            int best = 0;
            for (int i = 1; i < snapshots.Length; i++)
                if (weights != null && i < weights.Length && weights[i] > (best < weights.Length ? weights[best] : 0f)) best = i;
            CurrentSnapshot = snapshots[best];
            CurrentTransitionTime = timeToReach;
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixer m_Mixer;

        public AudioMixerGroup() { }

        public AudioMixer audioMixer => m_Mixer;
    }

    public class AudioMixerSnapshot : Object
    {
        internal AudioMixer m_Mixer;

        public AudioMixerSnapshot() { }

        /// <summary>The mixer holding the snapshot; a blank snapshot gets a blank mixer of its own.</summary>
        public AudioMixer audioMixer
        {
            get
            {
                if (m_Mixer == null) m_Mixer = new AudioMixer { name = name };
                return m_Mixer;
            }
        }

        public void TransitionTo(float timeToReach)
        {
            audioMixer.CurrentSnapshot = this;
            audioMixer.CurrentTransitionTime = timeToReach;
        }
    }
}
