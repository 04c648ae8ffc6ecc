/*
 * Look on one axis, read from the Look input (the mouse or the right stick): the X look turns its
 * object about the up axis, the Y look tilts it within a pitch range. xValueDelta is the pitch's
 * place in that range, 0 at the bottom and 1 at the top. child is the object holding the other
 * axis' look.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseX,
        MouseY
    }

    public RotationAxes axes = RotationAxes.MouseX;
    public float sensitivity = 0.1f;
    public float minimumY = -80f;
    public float maximumY = 80f;
    public Transform child;

    public float rotationY;
    public float xValueDelta;
    public NWControls _controls;

    public void Awake()
    {
        _controls = new NWControls();
        _controls.Gameplay.Enable();
    }

    public void Update()
    {
        Vector2 delta = _controls.Gameplay.Look.ReadValue<Vector2>();
        if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0f, delta.x * sensitivity, 0f);
        }
        else
        {
            rotationY = Mathf.Clamp(rotationY + delta.y * sensitivity, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
        }
        xValueDelta = Mathf.InverseLerp(minimumY, maximumY, rotationY);
    }
}
