/*
 * Meta audio (the menu's ambient layer around the game's own sound): muted while a result jingle plays.
 */
using UnityEngine;

public class MetaAudioController : MonoBehaviour
{
    public static bool IsMuted;
    public static MetaAudioController Instance;
    public AudioSource _source;

    public void Awake()
    {
        Instance = this;
    }

    public static void MuteMetaAudio(bool enable)
    {
        IsMuted = enable;
        if (Instance != null && Instance._source != null)
            Instance._source.mute = enable;
    }
}
