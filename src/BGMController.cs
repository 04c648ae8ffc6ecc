/*
 * Background music player of the level; its source's volume tells whether music is muted.
 */
using UnityEngine;

public class BGMController : MonoBehaviour
{
    public static BGMController instance;
    public AudioSource musicSource;

    public void Awake()
    {
        instance = this;
        if (musicSource == null)
            musicSource = gameObject.AddComponent<AudioSource>();
    }
}
