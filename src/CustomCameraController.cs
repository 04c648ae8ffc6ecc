/*
 * A level's camera controller: holds the camera behaviour in use.
 */
using UnityEngine;

public class CustomCameraController : MonoBehaviour
{
    public CameraBehavior currentCameraBehavior;
}
