/*
 * Prepares a scene when it loads. On enable it applies the scene's height fog material to every
 * active HeightFogGlobal. On Start it either runs a timed coroutine that switches the loader and
 * main menu into the requested state or just hides the scene contents. Callers run DebugPlayLevel
 * as a coroutine; it prepares save data for a chosen level and then moves the game into Gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class Setup : MonoBehaviour
{
     public LevelData debugPlayLevel;

     public string ambience;
     
     public bool changeMenuState;
     public MainMenu.State startingMenuState;

     public GameObject sceneContents;

     public Material heightFogPreset;

     public bool sceneRequiresReflection;
     public float reflectionPlaneOffset;
     
     public Coroutine _changeMenuStateCoroutine;
     /// <summary>
     /// Searches the scene on every access and returns only active HeightFogGlobal objects, so
     /// cache the result when using it more than once.
     /// </summary>
     public HeightFogGlobal[] GlobalHeightFog
     {
          get
          {
               HeightFogGlobal[] globalHeightFog = FindObjectsOfType(typeof(HeightFogGlobal)) as HeightFogGlobal[];
               return globalHeightFog;
          }
     }

     // The scene's environment registers under its scene's name: the environment manager shows the active scene's one.
     public void Awake()
     {
          if (EnvironmentManager.Instance != null) EnvironmentManager.Instance.RegisterEnvironment(gameObject.scene.name, this);
     }

     public void Start()
     {
          // -------------------------------------------
          // Change menu state
          // -------------------------------------------
          // If we want to change the menu state
          if (changeMenuState)
          {
               _changeMenuStateCoroutine = StartCoroutine(SetMenuState(startingMenuState));
          }
          else
          {
               // Do we want to hide the scene contents?
               if (sceneContents)
               {
                    SetSceneContents(false);
               }
          }
     }

     public bool HasFogPreset()
     {
          // Relies on Unity's object-to-bool conversion, which is false for an unassigned or
          // destroyed material.
          return heightFogPreset;
     }

     public bool ApplyHeightFogMat()
     {
          if (!HasFogPreset())
               return false;

          HeightFogGlobal[] heightFog = GlobalHeightFog;

          foreach (HeightFogGlobal o in heightFog)
          {
               o.heightFog = heightFogPreset;
          }

          return true;
     }

     /// <summary>
     /// Stops the coroutine started in Start if one exists; the field keeps its old reference
     /// afterwards.
     /// </summary>
     public void CancelMenuStateCoroutine()
     {
          // Cancel the set menu state coroutine
          if (_changeMenuStateCoroutine != null)
          {
               StopCoroutine(_changeMenuStateCoroutine);
          }
     }

     /// <summary>
     /// Delays let other systems finish loading: 0.1 s before the loader switches to Menu, then 1 s
     /// before the contents are hidden. If newState is the first entry of menu.sequence, app
     /// startup runs and optimization data is processed 0.1 s after it starts; any other state is
     /// applied on the next frame.
     /// </summary>
     public IEnumerator SetMenuState(MainMenu.State newState)
     {
          // Could be a blank scene, we want to know what state it should be
          yield return new WaitForSeconds(0.1f);

          SceneLoader.SetState(SceneLoader.State.Menu);

          yield return new WaitForSeconds(1);

          // Do we want to hide the scene contents?
          if (sceneContents)
          {
               SetSceneContents(false);
          }

          // Path sequence
          if (RM.ui.menu.sequence[0] == newState)
          {
               RM.ui.menu.StartupApp();
               RM.ui.optimization.StartOPData();
               
               yield return new WaitForSeconds(0.1f);
               
               RM.ui.optimization.ProcessOPData();

               yield return null;
          }
          else
          {
               yield return null;

               RM.ui.menu.SetState(newState);
          }
     }

     /// <summary>
     /// On a first load it creates a save when none exists, commits debugPlayLevel if one is set
     /// and sets the state to Title. Otherwise it loads the saved stats for debugPlayLevel when
     /// they are found. Either way the state becomes Gameplay 0.1 s later.
     /// </summary>
     public IEnumerator DebugPlayLevel()
     {
          // Wait
          yield return new WaitForSeconds(0.1f);

          // Check if game is loading from .exe start screen
          if (!GameManager.Instance.hasLoaded)
          {
               // Generate save slot if it doesn't exist
               if (GameManager.Instance.curPlayerSave == null)
               {
                    GameManager.Instance.NewGameAction();
               }

               if (debugPlayLevel)
               {
                    GameManager.Instance.CommitCachedLevelData(debugPlayLevel);
               }

               GameManager.Instance.max_gameState = GameManager.GameState.Title;
          }
          else
          {
               SaveLevelStats saveLevelStats = GameManager.Instance.curWorldData.ToLevelStats(debugPlayLevel);
               if (!(saveLevelStats is null))
               {
                    GameManager.Instance.LoadSavedLevel(saveLevelStats);
               }
          }


          yield return new WaitForSeconds(0.1f);
          GameManager.Instance.max_gameState = GameManager.GameState.Gameplay;
     }

     public IEnumerator SetRenderOptions()
     {
          yield return new WaitForEndOfFrame();
     }

     public void SetSceneContents(bool contentsOn)
     {
          if (sceneContents)
          {
               sceneContents.SetActive(contentsOn);
          }
     }

     /// <summary>
     /// An empty ambience is stored as null, so an unset field is always null rather than empty.
     /// </summary>
     public void OnValidate()
     {
          if (ambience == "")
          {
               ambience = null;
          }
     }

     public void OnEnable()
     {
          ApplyHeightFogMat();
          StartCoroutine(SetRenderOptions());
     }
}
