/*
 * Highlight area behind a menu button; screens reset every area's highlight once the selection
 * has moved, so only the newly selected button's area lights up again.
 */
using UnityEngine;

public class MenuButtonSelectArea : MonoBehaviour
{
    public GameObject _highlight;

    public static void ResetButtonSelectAreas()
    {
        foreach (MenuButtonSelectArea area in FindObjectsOfType<MenuButtonSelectArea>())
        {
            if (area._highlight != null)
                area._highlight.SetActive(false);
        }
    }
}
