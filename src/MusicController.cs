/*
 * Plays the menu's music and jingles by ID (clips from Resources/Music): PlayMusic starts one,
 * StopMusicCrossfade fades the given one out over the given time, StopAllMusic stops at once.
 */
using System.Collections;
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
    public AudioSource _source;
    public string _currentMusicID;
    public float _volume = 1f;

    public void Awake()
    {
        Instance = this;
        if (_source == null)
            _source = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(string musicID)
    {
        StopAllCoroutines();
        _currentMusicID = musicID;
        _source.clip = Resources.Load<AudioClip>("Music/" + musicID);
        _source.volume = _volume;
        _source.Play();
    }

    public void StopMusicCrossfade(string musicID, float fadeTime)
    {
        if (_currentMusicID == musicID)
            StartCoroutine(FadeOut(fadeTime));
    }

    public void StopAllMusic()
    {
        StopAllCoroutines();
        _source.Stop();
        _currentMusicID = null;
    }

    IEnumerator FadeOut(float fadeTime)
    {
        for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
        {
            _source.volume = _volume * (1f - t / fadeTime);
            yield return null;
        }
        StopAllMusic();
    }
}
