/*
 * Full-screen background behind dialogues in the menu: its image, shown with Enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuDialogueBackground : MonoBehaviour
{
    static MenuDialogueBackground s_instance;
    public Image _BG;

    public static MenuDialogueBackground Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<MenuDialogueBackground>(true);
        return s_instance;
    }

    public void Enable()
    {
        gameObject.SetActive(true);
        if (_BG != null)
            _BG.enabled = true;
    }
}
