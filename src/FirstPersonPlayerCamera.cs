/*
 * The first-person player camera; during the rapture it tints the view with the rapture colour.
 */
using UnityEngine;

public class FirstPersonPlayerCamera : PlayerCamera
{
    public Color raptureColor = Color.red;
    public bool _raptureColorOn;

    public void SetRaptureColor(bool on)
    {
        _raptureColorOn = on;
        Shader.SetGlobalColor("_RaptureColor", on ? raptureColor : Color.clear);
    }
}
