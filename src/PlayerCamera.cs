/*
 * Drives a full-screen fader for the player camera by easing a global shader opacity over time.
 * Whenever the component is enabled, it also puts the camera into the first empty slot of the
 * shared Reflection.cams array. Callers run FadeRoutine as a coroutine; it caches the shader
 * property ID that SetFaderOpacity then writes through. Setup and LoadPrefs only set a one-time
 * flag, and the static helper calls LoadPrefs on every PlayerCamera, inactive ones included.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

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

               SetFaderOpacity(fadeIn ? 1 - AxKEasing.SelectEaseValue(normalizedTime, easeType)
                                      : AxKEasing.SelectEaseValue(normalizedTime, easeType));
               yield return null;
          }

          SetFaderOpacity(fadeIn ? 0 : 1);

          yield return new WaitForSeconds(0.1f);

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
