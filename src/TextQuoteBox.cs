/*
 * The quote box that shows a short line of text to the player.
 */
using UnityEngine;

public class TextQuoteBox : MonoBehaviour
{
    public static string currentText = "";

    public static void ShowDefault(string text)
    {
        currentText = text;
        Debug.Log(text);
    }
}
