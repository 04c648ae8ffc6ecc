/*
 * Target that the free-roam camera follows around the player: it can be frozen on its module,
 * reset to the starting circle position, stopped (keeping or dropping its position), and tells
 * whether it is moving between modules.
 */
using UnityEngine;

public class FreeRoamCameraTarget : MonoBehaviour
{
    public bool _moduleFreeze;
    public bool _transitioning;
    public bool _freeRoaming = true;
    public Vector3 _startingCirclePosition;

    public bool GetTransitioning() => _transitioning;
    public void SetModuleFreeze(bool freeze) => _moduleFreeze = freeze;
    public void SetStartingCirclePosition() => transform.localPosition = _startingCirclePosition;

    public void StopFreeRoamCamera(bool keepPosition)
    {
        _freeRoaming = false;
        _transitioning = false;
        if (!keepPosition)
            transform.localPosition = Vector3.zero;
    }
}
