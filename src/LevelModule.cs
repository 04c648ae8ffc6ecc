/*
 * A module (room) of a level; when the camera focus returns to it idle, it shows its idle visitor.
 */
using UnityEngine;

public class LevelModule : MonoBehaviour
{
    public GameObject _idleVisitor;

    public void SetFocusIdleVisitor()
    {
        enabled = true;
        if (_idleVisitor != null)
            _idleVisitor.SetActive(true);
    }
}
