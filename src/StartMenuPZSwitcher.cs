/*
 * Start menu switcher; while it refreshes the level best times, the menu's level time labels wait.
 */
using UnityEngine;

public class StartMenuPZSwitcher : MonoBehaviour
{
    public static bool IsUpdatingTimes;
}
