/*
 * A cutscene of a level; _enableMenuFX keeps the menu effects on while it plays.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    public bool _enableMenuFX;
}
