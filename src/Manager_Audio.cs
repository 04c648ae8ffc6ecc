/*
 * Scene singleton playing the HUD's sound clips by name on its audio source: plainly, at a pitch,
 * or clamped to a number of plays of the same clip per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_Audio : MonoBehaviour
{
    public static Manager_Audio instance;

    public AudioSource audioSource;
    public Dictionary<string, List<float>> _playTimes = new Dictionary<string, List<float>>();

    public void Awake()
    {
        instance = this;
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayAudioClip(string clipName)
    {
        PlayAudioClipPitched(clipName, 1f, 0f);
    }

    public void PlayAudioClipClamped(string clipName, float maxPerSecond)
    {
        PlayAudioClipPitched(clipName, 1f, maxPerSecond);
    }

    public void PlayAudioClipPitched(string clipName, float pitch, float maxPerSecond)
    {
        if (maxPerSecond > 0f)
        {
            List<float> times;
            if (!_playTimes.TryGetValue(clipName, out times))
                _playTimes[clipName] = times = new List<float>();
            times.RemoveAll(t => Time.unscaledTime - t > 1f);
            if (times.Count >= maxPerSecond)
                return;
            times.Add(Time.unscaledTime);
        }
        audioSource.pitch = pitch;
        audioSource.PlayOneShot(Resources.Load<AudioClip>(clipName));
    }
}
