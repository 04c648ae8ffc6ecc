/*
 * Swaps the crosshair texture to match the equipped card and plays the particle effect for a fire
 * type. Start builds a private crosshair material that SetNewCard edits later, so Start must run
 * before the first card change.
 */
using UnityEngine;

public class MuzzleFlashController : MonoBehaviour
{
    /// <summary>
    /// Values are read from card data and passed to Fire; MechController also compares them against
    /// Fist for aiming, recording and hit filtering.
    /// </summary>
    public enum FlashType
    {
        None = 0,
        Generic = 100,
        Focused = 150,
        Sword = 200,
        Blunt = 300,
        Fist = 400
    }

    public Texture2D tNone;

    public ParticleSystem pGeneric;
    public Texture2D tGeneric;
    public Texture2D tFocused;

    public ParticleSystem pSword;
    public Texture2D tSword;

    public ParticleSystem pBlunt;
    public Texture2D tBlunt;

    public ParticleSystem pFist;
    public Texture2D tFist;

    public Renderer crosshairRenderer;

    public Material _crosshairMat;
    public void Start()
    {
        // Crosshair
        _crosshairMat = new Material(crosshairRenderer.material);
        crosshairRenderer.material = _crosshairMat;
    }
    
    public void SetNewCard (PlayerCardData data)
    {
        _crosshairMat.SetTexture("_BaseMap", data.crosshairTexture);
    }

    /// <summary>
    /// Clear then Play restarts an effect even while it is playing. None, Focused and any other
    /// value play nothing.
    /// </summary>
    public void Fire (FlashType newType)
    {
        switch (newType)
        {
            case FlashType.Generic:
                pGeneric.Clear();
                pGeneric.Play();
                break;
            case FlashType.Sword:
                pSword.Clear();
                pSword.Play();
                break;
            case FlashType.Blunt:
                pBlunt.Clear();
                pBlunt.Play();
                break;
            case FlashType.Fist:
                pFist.Clear();
                pFist.Play();
                break;
            default:
                break;
        }
    }
}
