/*
 * Holds one location's background contents and camera, and switches the camera between a default
 * clip range and a narrow dialogue range. In dialogue, SetState turns off the background effects
 * camera and sets the clip planes to 440 and 445. In any other state it restores the defaults,
 * which Start and editor validation also apply. LocationFadeIn and LocationBlackout switch the
 * camera's runtime fade, whiteout and blackout effects in opposite sets.
 */
using UnityEngine;

public class LocationBGRig : MonoBehaviour
{
    public GameObject contents;
    public PlayerCamera rigCamera;
    public Transform rigCameraHolder;
    public LocationData location;

    // state

    public LocationBGManager.State _currentState;

    //
    // Methods

    public const float DEFAULT_FAR_CLIP_PLANE = 5000f;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        ApplyDefaultCameraSettings();
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetContentsActive()
    {
        contents.gameObject.SetActive(true);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetContentsInactive()
    {
        contents.gameObject.SetActive(false);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetContentIsActive()
    {
        return contents.gameObject.activeSelf;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetState(LocationBGManager.State newState)
    {
        _currentState = newState;
        // With no camera, only the state is recorded.
        if (rigCamera == null)
        {
            return;
        }
        rigCamera.backgroundEffectsCamera.enabled = newState != LocationBGManager.State.Dialogue;
        if (newState == LocationBGManager.State.Dialogue)
        {
            // A 5-unit slice keeps only what lies between 440 and 445 units from the camera.
            rigCamera.nearClipPlane = 440f;
            rigCamera.farClipPlane = 445f;
        }
        else
        {
            ApplyDefaultCameraSettings();
        }
    }
    
    /// <summary>
    /// Invoke after <see cref="contents"/> are visible to the camera.
    /// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LocationFadeIn()
    {
        rigCamera.RuntimeEffects.EnableLocationFade();
        rigCamera.RuntimeEffects.EnableLocationWhiteout();
        rigCamera.RuntimeEffects.DisableLocationBlackout();
    }
    
    /// <summary>
    /// Invoke before <see cref="contents"/> are visible to the camera.
    /// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LocationBlackout()
    {
        rigCamera.RuntimeEffects.DisableLocationWhiteout();
        rigCamera.RuntimeEffects.DisableLocationFade();
        rigCamera.RuntimeEffects.EnableLocationBlackout();
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ApplyDefaultCameraSettings()
    {
        if (rigCamera == null)
        {
            return;
        }
        rigCamera.nearClipPlane = PlayerCamera.DEFAULT_NEAR_CLIP_PLANE;
        rigCamera.farClipPlane = DEFAULT_FAR_CLIP_PLANE;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LateUpdate()
    {
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        // Outside play mode, edits in the inspector reapply the default clip planes.
        if (!Application.isPlaying)
        {
            ApplyDefaultCameraSettings();
        }
    }
}
