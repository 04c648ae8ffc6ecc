/*
 * Creates sounds from audio files by name (the file name without its extension is the audio
 * ID), on the given playback channel; the caller sets them up and plays them.
 */
using System.IO;
using UnityEngine;

public class AudioControllerEoBa : MonoBehaviour
{
    public static AudioControllerEoBa Instance;

    private void Awake()
    {
        Instance = this;
    }

    public ClockStone.AudioObject CreateAudio(AudioTypes.ChannelPlayback playback, string fileName, string channel)
    {
        ClockStone.AudioObject audio = ClockStone.AudioController.Play(Path.GetFileNameWithoutExtension(fileName));
        if (audio != null)
        {
            audio.name = channel;
            audio.Stop();
        }
        return audio;
    }
}
