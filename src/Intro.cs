/*
 * The game's intro: the sequence played when a scene loads while the player is in the intro; it
 * ends the intro once played.
 */
using System.Collections;
using UnityEngine;

public class Intro : MonoBehaviour
{
    public float _duration = 1f;

    public IEnumerator IntroSequence()
    {
        yield return new WaitForSeconds(_duration);
        PlayerData playerData = PlayerData.Instance();
        if (playerData != null)
            playerData.IsInIntro = false;
    }
}
