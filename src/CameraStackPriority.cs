/*
 * Registers this object's Camera with CameraManager while enabled and removes it when disabled.
 */
using UnityEngine;

public class CameraStackPriority : MonoBehaviour
{
    public Camera cameraCache;

    public int Priority = 0;
    public bool CanPromoteToBase = false;

    public void OnEnable ()
    {
        cameraCache = GetComponent<Camera>();
        // Priority and CanPromoteToBase are read only here, so edits made while enabled take
        // effect on the next enable.
        CameraManager.RegisterCamera(cameraCache, Priority, CanPromoteToBase);
    }

    public void OnDisable ()
    {
        CameraManager.UnregisterCamera(cameraCache);
    }
}
