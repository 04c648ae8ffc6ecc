/*
 * Plays the menu's mixer cues, such as the level victory jingle.
 */
using UnityEngine;

public class SoundMixerController : MonoBehaviour
{
    public AudioSource levelVictorySource;

    public void PlayLevelVictory()
    {
        levelVictorySource.Play();
    }
}
