/*
 * On-screen debug text: keeps the last text written, logged for a reader of the output.
 */
using UnityEngine;

public static class KinectDebug
{
    public static string text = "";

    public static void WriteText(string newText)
    {
        text = newText;
        Debug.Log(newText);
    }
}
