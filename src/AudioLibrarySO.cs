/*
 * The library of named sounds: Get turns a sound's name into the clip that the audio controller
 * plays; a name not listed loads the clip of that name from Resources/Audio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioLibrarySO : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public string name;
        public AudioClip clip;
    }

    public static AudioLibrarySO _instance;
    public List<Entry> entries;

    public static AudioLibrarySO instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<AudioLibrarySO>("AudioLibrarySO");
                if (_instance == null)
                {
                    _instance = CreateInstance<AudioLibrarySO>();
                }
            }
            return _instance;
        }
    }

    public AudioClip Get(string soundName)
    {
        if (entries != null)
        {
            foreach (var entry in entries)
            {
                if (entry.name == soundName)
                {
                    return entry.clip;
                }
            }
        }
        return Resources.Load<AudioClip>("Audio/" + soundName);
    }
}
