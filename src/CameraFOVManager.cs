/*
 * Each frame, sets _cam's field of view to _FOVBase, plus a spring value pulled toward zero, plus
 * VelocityFX's NormalOutputValue times velocityFOVAdd. For example, base 70, spring 0 and an
 * output of 0.5 give 70 + 0 + 5 = 75.
 */
using UnityEngine;


/// <summary>
/// Handles FOV.(see VelocityFX for method handling FOV based on velocity)
/// </summary>
public class CameraFOVManager : MonoBehaviour
{
    public Camera _cam;

    public float _FOVBase = 70;
    public SpringFloat _FOVFXSpring;

    public float velocityFOVAdd = 10f;
    public VelocityFX velocityFXScript;


    public void Start()
    {
        _FOVFXSpring = new SpringFloat(0.1f);
        // Start writes the base FOV to the GameManager camera, while Update writes to _cam, which
        // must be assigned in the inspector.
        GameManager.Instance.p_CameraTransform.GetComponent<Camera>().fieldOfView = _FOVBase;

        velocityFXScript = GetComponent<VelocityFX>();

       


    }

    public void Update()
    {
        _FOVFXSpring.HardSetDestination(0.0f);
        _FOVFXSpring.SpringUpdate();

        _cam.fieldOfView = _FOVBase + (1 * _FOVFXSpring.value) + (velocityFXScript.NormalOutputValue * velocityFOVAdd);

    }

    public void SetBaseFOV(float newFOV)
    {
        _FOVBase = newFOV;
    }

    public void ResetFOV()
    {
        SetBaseFOV(70f);
    }
}
