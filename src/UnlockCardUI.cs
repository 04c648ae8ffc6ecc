/*
 * The popup that announces something unlocked, with or without a card.
 */
using UnityEngine;

/// <summary>
/// Stores the unlock text, whether a card goes with it and a showing flag, and logs the text.
/// </summary>
public class UnlockCardUI : MonoBehaviour
{
    public static UnlockCardUI _instance;
    public string text = "";
    public bool showCard;
    public bool isShowing;

    public static UnlockCardUI instance
    {
        get
        {
            if (_instance == null)
            {
                // With no instance yet, or a destroyed one (Unity's null check reports it as
                // null), a new GameObject is made to carry the component, so callers get one
                // without it being placed in the scene.
                _instance = new GameObject("UnlockCardUI").AddComponent<UnlockCardUI>();
            }
            return _instance;
        }
    }

    public void ShowUnlockUIWithText(string newText, bool withCard)
    {
        text = newText;
        showCard = withCard;
        isShowing = true;
        Debug.Log(newText);
    }
}
