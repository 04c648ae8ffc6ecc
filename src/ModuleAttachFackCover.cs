/*
 * The cover the player's character attaches to; it can send the character back to the cover it
 * held last (optionally with the cover disabled).
 */
using UnityEngine;

public class ModuleAttachFackCover : MonoBehaviour
{
    public Transform _lastCover;
    public bool _coverDisabled;

    public void RevertToLastCover(bool disabled)
    {
        _coverDisabled = disabled;
        if (_lastCover != null)
            transform.root.position = _lastCover.position;
    }
}
