/*
 * The heads-up display of the menu scene; its audio source plays the interface and story sounds
 * (the live one is _instance, set when it wakes).
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public static HUD _instance;

    public AudioSource audioSource;

    public void Awake()
    {
        _instance = this;
        if (audioSource == null) audioSource = GetComponent<AudioSource>();
    }
}
