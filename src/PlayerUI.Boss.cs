/*
 * UIBeamIndicator fades one beam-warning marker by writing the _Opacity value of its material,
 * based on the BeamWeapon it watches. Each Update eases that opacity toward a target and returns
 * whether the marker should stay active.
 */
using UnityEngine;

public class UIBeamIndicator
{
	public GameObject _go;
	public Transform _transform;
	public Material _mat;
    public BeamWeapon _weapon;
    public SpringFloat _opacitySpring;

    public void Setup()
    {
        _opacitySpring = new SpringFloat();
        _opacitySpring.damping = 1.5f;
        _opacitySpring.maxSpeed = 12f;
        _opacitySpring.springStrength = 16f;
    }

    public bool Update()
    {
        float targ;

        // With no weapon the target is -1, so the marker fades out. Warning mode and every status
        // other than INACTIVE aim for 0. An INACTIVE weapon snaps opacity to -1 at once and
        // returns false.
        if (_weapon == null)
        {
            targ = -1f;
        }
        else if (_weapon.AImode == eBeamAIMode.warning)
        {
            targ = 0f;
        }
        else
        {
            switch (_weapon.status)
            {
                case BeamWeapon.Status.INACTIVE:
                {
                    SetOpacity(-1f);
                    return false;
                }
                default:
                {
                    targ = 0f;
                    break;
                }
            }
        }

        // Mathf.Lerp clamps its factor; at 60 fps, deltaTime × 8 ≈ 0.13, so about 13% of the
        // remaining gap closes each frame.
        _mat.SetFloat(k_shaderIDOpacity, Mathf.Lerp(_mat.GetFloat(k_shaderIDOpacity), targ, Time.deltaTime * 8f));
        return true;
    }

    public void SetOpacity(float t)
    {
        _mat.SetFloat(k_shaderIDOpacity, t);
    }

    /// <summary>
    /// The ID is looked up once and shared by every instance.
    /// </summary>
    public static int k_shaderIDOpacity = Shader.PropertyToID("_Opacity");
}
