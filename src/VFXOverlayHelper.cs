/*
 * Scene singleton for full-screen effect overlays: which named variable overlay shows, and how
 * strong the rapture effect is, written to global shader values.
 */
using UnityEngine;

public class VFXOverlayHelper : MonoBehaviour
{
    public static VFXOverlayHelper i;

    public string currentOverlay;
    public float raptureAmount;

    public void Awake()
    {
        i = this;
    }

    public void SetVariableOverlay(string overlayName)
    {
        currentOverlay = overlayName;
    }

    public void Update()
    {
        Shader.SetGlobalFloat("_RaptureAmount", raptureAmount);
    }
}
