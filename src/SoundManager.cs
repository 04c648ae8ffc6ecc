/*
 * Mixes the game's sound: PlayMixSnapShot moves the mixer to the named snapshot (menu, level
 * rush fail, ...) if the mixer has it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    static SoundManager s_instance;
    public AudioMixer _mixer;
    public float _snapshotTransitionTime = 0.5f;
    public string _currentSnapshot;

    public static SoundManager Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<SoundManager>();
        return s_instance;
    }

    public void PlayMixSnapShot(string snapshotName)
    {
        _currentSnapshot = snapshotName;
        AudioMixerSnapshot snapshot = _mixer != null ? _mixer.FindSnapshot(snapshotName) : null;
        if (snapshot != null)
            snapshot.TransitionTo(_snapshotTransitionTime);
    }
}
