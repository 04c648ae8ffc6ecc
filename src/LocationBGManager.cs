/*
 * Controls the background layer shown behind locations and dialogue: a spring-driven orthographic
 * camera, background material textures, and a choice of four particle effects. SetState sets the
 * spring targets and a post-processing category, and Update moves the camera toward those targets
 * each frame while the camera is enabled. The Animate methods map location and dialogue entry and
 * exit onto the three states. The static helpers act on every LocationCutscene-tagged object that
 * carries a LocationBGRig, but only when the transition manager asks for a location blackout.
 */
using UnityEngine;
using UnityEngine.Audio;

public partial class LocationBGManager : MonoBehaviour
{
    //
    // Enums

    public enum State
    {
        None = 0,
        Location = 10,
        Dialogue = 20
    }

    //
    // Fields

    public GameObject bgHolder;
    public PostProcessingAnimator ppAnim;
    public Camera bgCamera;
    public Renderer[] bgRenderer;
    /// <summary>
    /// Element 0 holds the _BGActive flag and the background texture. An empty array skips setup in
    /// Start and makes SetLocation stop after recording the location.
    /// </summary>
    public Material[] _bgMat;
    /// <summary>
    /// Property ID for _MainTex, set in Start only when _bgMat has entries.
    /// </summary>
    public int _bgShaderID;
    public State _currentState;

    // camera config

    public SpringVector3 springCameraPosition;
    /// <summary>
    /// Rest pose that the springs return to in the None and Location states; the dialogue pose is
    /// offset from it.
    /// </summary>
    public Vector3 _cameraStartPosition;
    public SpringFloat springCameraOrthoSize;
    public float _cameraStartOrthoSize;
    public LocationData _currentLocation;

    // vfx

    public enum VFX
    {
        None = 0,
        Dust = 10,
        GodRays = 20,
        FogGround = 30,
        FogBar = 40
    }

    public ParticleSystem vfxDust;
    public ParticleSystem vfxGodRays;
    public ParticleSystem vfxFogGround;
    public ParticleSystem vfxFogBar;

    //
    // Methods

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        if (_bgMat.Length > 0)
        {
            _bgShaderID = Shader.PropertyToID("_MainTex");

            // Starts the springs at position (0, 0, -20) and size 1, before SetState gives them
            // their real targets.
            springCameraPosition.Reset(new Vector3(0, 0, -20));
            springCameraOrthoSize.Reset(1);

            SetState(State.None);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        // The springs advance and the camera follows only while the camera is enabled. A disabled
        // camera keeps its last transform.
        if (bgCamera.enabled)
        {
            springCameraPosition.GoToTargetSolution(Time.smoothDeltaTime);
            bgCamera.transform.position = springCameraPosition.value;
            springCameraOrthoSize.GoToTargetSolution(Time.smoothDeltaTime);
            bgCamera.orthographicSize = springCameraOrthoSize.value;
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetLocation(LocationData data)
    {
        _currentLocation = data;
        if (_bgMat == null || _bgMat.Length == 0)
        {
            return;
        }
        // Reads each renderer's current property block, replaces its _MainTex and writes it back.
        // This keeps the renderer's other per-renderer properties, and the shared material itself
        // is not modified.
        for (int i = 0; i < bgRenderer.Length; i++)
        {
            bgRenderer[i].GetPropertyBlock(_propertySharedMaterial);
            _propertySharedMaterial.SetTexture(_bgShaderID, data.backgroundTexture);
            bgRenderer[i].SetPropertyBlock(_propertySharedMaterial);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ClearVFX()
    {
        vfxDust.gameObject.SetActive(false);
        vfxGodRays.gameObject.SetActive(false);
        vfxFogGround.gameObject.SetActive(false);
        vfxFogBar.gameObject.SetActive(false);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetVFX(VFX vfxType)
    {
        // Clears all four effects first, so at most one is active at a time; None leaves them all
        // off.
        ClearVFX();
        switch (vfxType)
        {
            case VFX.Dust:
                vfxDust.gameObject.SetActive(true);
                break;
            case VFX.GodRays:
                vfxGodRays.gameObject.SetActive(true);
                break;
            case VFX.FogGround:
                vfxFogGround.gameObject.SetActive(true);
                break;
            case VFX.FogBar:
                vfxFogBar.gameObject.SetActive(true);
                break;
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AnimateLocationIn()
    {
        SetState(State.Location);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AnimateLocationOut()
    {
        SetState(State.None);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AnimateDialogueIn()
    {
        SetState(State.Dialogue);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AnimateDialogueOut()
    {
        SetState(State.Location);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetState(State newState)
    {
        _currentState = newState;

        // Dialogue moves the camera 1.25 to the right and 30 forward of the start position and
        // shrinks the size by 0.3. None and Location share the start pose and differ only in
        // _currentState.
        switch (newState)
        {
            case State.Dialogue:
                springCameraPosition.SetTarget(_cameraStartPosition + new Vector3(1.25f, 0f, 30));
                springCameraOrthoSize.SetTarget(_cameraStartOrthoSize - 0.3f);
                ppAnim.SetCategory("DialogueIn");
                break;
            default:
                springCameraPosition.SetTarget(_cameraStartPosition);
                springCameraOrthoSize.SetTarget(_cameraStartOrthoSize);
                ppAnim.SetCategory("LocationIn");
                break;
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetBGActive(bool bgActive)
    {
        // Only material 0 carries the flag, stored as the int 1 or 0.
        _bgMat[0].SetInt("_BGActive", bgActive ? 1 : 0);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetBGActive()
    {
        return _bgMat[0].GetInt("_BGActive") > 0;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetBGMat(Texture2D bgTex)
    {
        _bgMat[0].SetTexture("_MainTex", bgTex);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void ClearBGRigs()
    {
        // Does nothing unless a TransitionManager exists and PushLocationBlackoutOnTransition
        // returns true. Tagged objects without a LocationBGRig are skipped.
        var transitionInstance = TransitionManager.InstanceOrNull;
        if (transitionInstance == null || !transitionInstance.PushLocationBlackoutOnTransition())
        {
            return;
        }
        var locationBgRigs = GameObject.FindGameObjectsWithTag("LocationCutscene");
        for (int j = 0; j < locationBgRigs.Length; j++)
        {
            var locationBgRig = locationBgRigs[j].GetComponent<LocationBGRig>();
            if (locationBgRig != null)
            {
                locationBgRig.SetContentsInactive();
            }
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void BlackoutBGRigs()
    {
        // Same gate and tag search as ClearBGRigs, but blacks out each rig's camera instead of
        // hiding its contents.
        var transitionInstance = TransitionManager.InstanceOrNull;
        if (transitionInstance == null || !transitionInstance.PushLocationBlackoutOnTransition())
        {
            return;
        }
        var locationBgRigs = GameObject.FindGameObjectsWithTag("LocationCutscene");
        for (int j = 0; j < locationBgRigs.Length; j++)
        {
            var locationBgRig = locationBgRigs[j].GetComponent<LocationBGRig>();
            if (locationBgRig != null)
            {
                locationBgRig.LocationBlackout();
            }
        }
    }
}
