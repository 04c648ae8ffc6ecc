/*
 * The speedrun menu view: whether its transition between runs is on screen.
 */
using UnityEngine;

public class SpeedrunMenuView : MonoBehaviour
{
    public static bool showingTransition;
}
