/*
 * Scene singleton with a small pool of positioned audio sources: PlaySound plays a named clip at a
 * world position on the next free source, reusing the oldest when all are busy.
 */
using System.Collections.Generic;
using UnityEngine;

public class SfxPoolManager : MonoBehaviour
{
    public static SfxPoolManager instance;

    public int poolSize = 8;
    public List<AudioSource> _sources = new List<AudioSource>();
    public int _next;

    public void Awake()
    {
        instance = this;
        for (int i = 0; i < poolSize; i++)
        {
            GameObject go = new GameObject("SfxPoolSource" + i);
            go.transform.SetParent(transform, false);
            AudioSource source = go.AddComponent<AudioSource>();
            source.spatialBlend = 1f;
            _sources.Add(source);
        }
    }

    public void PlaySound(string soundName, Vector3 position)
    {
        if (string.IsNullOrEmpty(soundName) || _sources.Count == 0)
            return;
        AudioSource source = _sources[_next];
        for (int i = 0; i < _sources.Count; i++)
        {
            if (!_sources[(_next + i) % _sources.Count].isPlaying)
            {
                source = _sources[(_next + i) % _sources.Count];
                break;
            }
        }
        _next = (_sources.IndexOf(source) + 1) % _sources.Count;
        source.transform.position = position;
        source.clip = Resources.Load<AudioClip>(soundName);
        source.Play();
    }
}
