/*
 * The handheld radio on screen; the prefs decide whether it may show.
 */
using UnityEngine;

public class HandheldRadioUI : MonoBehaviour
{
    public static bool HANDHELD_RADIO_ALLOWED;
}
