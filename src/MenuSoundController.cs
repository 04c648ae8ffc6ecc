/*
 * Menu sounds: TriggerSFX plays a menu sound effect by its ID through the game's audio
 * controller, and MenuSoundSource is the menu's own audio source.
 */
using UnityEngine;

public class MenuSoundController : MonoBehaviour
{
    public static AudioSource MenuSoundSource;

    public void Awake()
    {
        MenuSoundSource = GetComponent<AudioSource>();
    }

    public static void TriggerSFX(string sfxID)
    {
        if (AudioController.instance != null)
            AudioController.instance.PlaySFX(sfxID);
    }
}
