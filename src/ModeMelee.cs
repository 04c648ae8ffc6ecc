/*
 * The player's melee modes (aiming, charging): QuitModes leaves whichever is active.
 */
using UnityEngine;

public class ModeMelee : MonoBehaviour
{
    public bool _inMode;

    public void QuitModes()
    {
        _inMode = false;
    }
}
