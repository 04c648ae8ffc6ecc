/*
 * Drives three full-screen overlay materials: a fall overlay that is set directly, and dash and
 * stomp overlays that are set to a level and then fade every frame. Start copies each renderer's
 * material, so the shader values set later touch only these overlays.
 */
using UnityEngine;

public class PlayerCamOverlay : MonoBehaviour
{

    public Renderer fallOverlay;
    public Material _fallMaterial;
    public int _amountID;
    public Vector2 fallOverlayGradient;

    public Renderer dashOverlay;
    public float dashDecaySpeed;
    public Material _dashMaterial;
    public float _dashAmount;
    
    public Renderer stompOverlay;
    public float stompDecaySpeed;
    public Material _stompMaterial;
    public float _stompAmount;
    
    
    public void Start ()
    {

        _fallMaterial = new Material(fallOverlay.material);
        fallOverlay.material = _fallMaterial;

        _dashMaterial = new Material(dashOverlay.material);
        dashOverlay.material = _dashMaterial;
        
        _stompMaterial = new Material(stompOverlay.material);
        stompOverlay.material = _stompMaterial;
        
    }

    public void LateUpdate ()
    {

        // Update Material
        _fallMaterial.SetVector("_Gradient", new Vector4(fallOverlayGradient.x, fallOverlayGradient.y));

        // The decay divides once per frame, so it depends on frame rate: with speed 0.1, a value
        // of 1 falls to about 0.91 after one frame and about 0.39 after ten.
        _dashAmount /= (1.0f + dashDecaySpeed);
        _dashMaterial.SetFloat("_Amount_x_", _dashAmount);
        
        _stompAmount /= (1.0f + stompDecaySpeed);
        _stompMaterial.SetFloat("_Amount_x_", _stompAmount);
    }

    public void SetFallOverlay(float value)
    {
        value = Mathf.Clamp01(value);

        // The input is clamped to 0..1 and then written inverted as an offset, so a value of 0.25
        // becomes 0.75.
        _fallMaterial.SetFloat("_Amount_x_Offset", 1 - value);
    }

    public void SetDashOverlay(float value)
    {
        _dashAmount = Mathf.Clamp01(value);
    }
    
    public void SetStompOverlay(float value)
    {
        _stompAmount = Mathf.Clamp01(value);
    }
}
