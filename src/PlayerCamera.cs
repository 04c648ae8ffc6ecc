/*
 * Drives a full-screen fader for the player camera by easing a global shader opacity over time.
 * Whenever the component is enabled, it also puts the camera into the first empty slot of the
 * shared Reflection.cams array. Callers run FadeRoutine as a coroutine; it caches the shader
 * property ID that SetFaderOpacity then writes through. Setup sets a one-time flag, LoadPrefs also
 * takes the field of view from the prefs (as its FOV manager's base too), and the static helper calls
 * LoadPrefs on every PlayerCamera, inactive ones included.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.InputSystem;

public class PlayerCamera : MonoBehaviour
{
     public Camera cam;
     public Camera PlayerCam { get { return cam; } }

     public CameraFOVManager camFOVManager;

     public AmplifyOcclusionEffect fxAmbientOcclusion;

     public Renderer faderRenderer;
     public Material _faderMat;
     /// <summary>
     /// Creates the renderer's material instance on first access and reuses it afterwards, so the
     /// color set after a fade-in changes only this fader.
     /// </summary>
     public Material _FaderMat
     {
          get
          {
               if (!_faderMat)
               {
                    _faderMat = faderRenderer.material;
               }
               return _faderMat;
          }
     }
     public int _faderOpacityID;
     public float fadeOpacityOverride;

     public bool _isSetup = false;

     public const float DEFAULT_NEAR_CLIP_PLANE = 0.3f;
     public Camera backgroundEffectsCamera;
     public CameraRuntimeEffects RuntimeEffects;
     public PlayerMode mode;
     public bool shouldFall;
     public float fallSpeed = 9.81f;
     public float fallTime = 1.5f;
     public float _positionInterpolationT;
     public PlayerCamAnimHelper animHelper;
     public Animator leftClickAnimator;

     public float nearClipPlane { get { return cam.nearClipPlane; } set { cam.nearClipPlane = value; } }
     public float farClipPlane { get { return cam.farClipPlane; } set { cam.farClipPlane = value; } }

     public UnityEngine.InputSystem.Controls.ButtonControl leftMouseButton { get { return Mouse.current.leftButton; } }
     public UnityEngine.InputSystem.Controls.ButtonControl heavyAttackButton { get { return Mouse.current.rightButton; } }
     public UnityEngine.InputSystem.Controls.ButtonControl[] mouseButtons { get { return new[] { leftMouseButton, heavyAttackButton }; } }

     /// <summary>
     /// The player camera in use: this one.
     /// </summary>
     public PlayerCamera GetCurrentCamera()
     {
          return this;
     }

     public void SetMode(PlayerMode newMode)
     {
          mode = newMode;
     }

     public Vector3 GetPosition()
     {
          return transform.position;
     }

     public void SetCurrentPosition(Vector3 position)
     {
          transform.position = position;
     }

     public void SetPositionInterpolationT(float t)
     {
          _positionInterpolationT = t;
     }

     /// <summary>
     /// Moves the camera to the player's mech, keeping the interpolation's share of where it was.
     /// </summary>
     public void SyncPlayerToMech()
     {
          MechController mech = FindObjectOfType<MechController>();
          if (mech)
               transform.position = Vector3.Lerp(mech.transform.position, transform.position, _positionInterpolationT);
     }

     /// <summary>
     /// The point the given distance ahead of the camera.
     /// </summary>
     public Vector3 GetForwardCast(float distance)
     {
          return transform.position + transform.forward * distance;
     }

     public void SetPerspectiveFOV(float fov)
     {
          if (cam)
               cam.fieldOfView = fov;
     }

     public bool GetIsPaused()
     {
          return GameplayController.instance != null && GameplayController.instance.GetIsPaused();
     }

     public void SetLeftClickAnimation()
     {
          if (leftClickAnimator)
               leftClickAnimator.SetTrigger("LeftClick");
     }

     /// <summary>
     /// Lets the camera fall while shouldFall stays set, for fallTime seconds, then calls onFallen.
     /// </summary>
     public IEnumerator CameraFallRoutine(System.Action onFallen)
     {
          float time = 0;
          while (shouldFall && time < fallTime)
          {
               time += Time.deltaTime;
               transform.position += Vector3.down * fallSpeed * time * Time.deltaTime;
               yield return null;
          }
          shouldFall = false;
          if (onFallen != null)
               onFallen();
     }

     public void Start()
     {
          Setup();
     }

     public void Setup()
     {
          if (_isSetup)
               return;

          _isSetup = true;
     }

     public void LoadPrefs()
     {
          Setup();
          SetPerspectiveFOV(GameDataManager.prefs.fieldOfView);
          if (camFOVManager != null) camFOVManager.SetBaseFOV(GameDataManager.prefs.fieldOfView);
     }

     /// <summary>
     /// With fadeIn the opacity is 1 minus the eased progress, so the fader clears from opaque to
     /// transparent; otherwise it darkens. For a 2 second duration, one second in gives
     /// normalizedTime 0.5. A zero duration skips the loop and snaps straight to the final value.
     /// </summary>
     public IEnumerator FadeRoutine(bool fadeIn, AxKEasing.EaseType easeType, float duration, bool unscaledTime)
     {
          float startTime;
          float timer = 0;
          float normalizedTime;

          _faderOpacityID = Shader.PropertyToID("_Opacity");

          startTime = unscaledTime ? Time.realtimeSinceStartup : Time.time;
          while (timer < duration)
          {
               timer = (unscaledTime ? Time.realtimeSinceStartup : Time.time) - startTime;
               normalizedTime = timer / duration;

               SetFaderOpacity(fadeIn ? 1 - AxKEasing.AxKEase.SelectEaseValue(normalizedTime, easeType)
                                      : AxKEasing.AxKEase.SelectEaseValue(normalizedTime, easeType));
               yield return null;
          }

          SetFaderOpacity(fadeIn ? 0 : 1);

          yield return unscaledTime ? (object)new WaitForSecondsRealtime(0.1f) : new WaitForSeconds(0.1f);

          if (fadeIn)
          {
               _FaderMat.color = Color.white;
          }
     }

     public void OnEnable()
     {
          AssignReflectionCamera();
     }
     
     public void AssignReflectionCamera()
     {
          if (!cam)
          {
               // If there is no local player camera, return
               return;
          }
          for (int i = 0; i < Reflection.cams.Length; i++)
          {
               if (!Reflection.cams[i])
               {
                    Reflection.cams[i] = cam;
                    break;
               }
          }
     }

     public void SetFaderOpacity(float opacity)
     {
          Shader.SetGlobalFloat(_faderOpacityID, opacity);
     }

     public static void LoadPrefsForAllPlayerCameras()
     {
          PlayerCamera[] cams = FindObjectsOfType<PlayerCamera>(true);
          if (cams.Length > 0)
          {
               for (int i = 0; i < cams.Length; i++)
               {
                    cams[i].LoadPrefs();
               }
          }
     }
}
