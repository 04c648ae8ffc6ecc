/*
 * Plays one-shot sound events at a point in the world.
 */
using UnityEngine;

public static class FMODAudioManager
{
    public static void PlayOneShotAt(string soundEvent, Vector3 position)
    {
        AudioManager.PlayAudio(soundEvent, false);
    }
}
