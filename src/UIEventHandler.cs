/*
 * Event helpers for UI elements: AddListenerToButton runs a handler whenever the button is pressed.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class UIEventHandler
{
    public static void AddListenerToButton(Button button, UnityAction handler)
    {
        button.onClick.AddListener(handler);
    }
}
