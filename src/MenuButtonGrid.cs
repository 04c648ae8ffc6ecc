/*
 * Grid of menu buttons: UpdateGrid links the active buttons under it in order (up and down,
 * wrapping around) after buttons were added or removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonGrid : MonoBehaviour
{
    public void UpdateGrid()
    {
        List<Button> buttons = new List<Button>();
        foreach (Transform child in transform)
        {
            Button button = child.GetComponentInChildren<Button>();
            if (child.gameObject.activeSelf && button != null)
                buttons.Add(button);
        }
        for (int i = 0; i < buttons.Count; i++)
        {
            Navigation nav = buttons[i].navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnUp = buttons[(i + buttons.Count - 1) % buttons.Count];
            nav.selectOnDown = buttons[(i + 1) % buttons.Count];
            buttons[i].navigation = nav;
        }
    }
}
