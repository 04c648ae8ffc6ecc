/*
 * Holds static references to the game's shared systems and the player's pose, plus three
 * input-acceptance flags whose property setters also lock or unlock the mouse cursor. Each public
 * capitalized field backs a lowercase property. Writing the field directly changes the flag
 * without touching the cursor. Pointer is read from ui the first time it is needed and then
 * cached.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public static class RM
{
     public static PlayerUI ui;
     public static PlayerOverlayUI overlayUI;
     public static FirstPersonDrifter drifter;
     public static MechController mechController;
     public static Vector3 playerPosition;
     public static Quaternion playerRotation;
     public static Exploder exploder;
     public static AudioManager audioManager;
     public static ScannerEffect scannerEffect;
     public static PlayerUIAlertManager alertManager;
     public static GhostRecorder ghostRecorder;
     public static UIPointer _pointer;
     /// <summary>
     /// ui must be assigned before the first access; once found, the pointer stays cached even if
     /// ui changes later.
     /// </summary>
     public static UIPointer Pointer
     {
          get
          {
               if (_pointer != null)
                    return _pointer;
               else
               {
                    _pointer = ui.pointer;

                    return _pointer;
               }
          }
     }
     public static EnvironmentFX environmentFX;
     public static TimeManager time;
     public static EnemyEncounter enemyEncounter;
     public static EnemyManager enemyManager;
     public static BossEncounter bossEncounter;

     // this bool tells scripts if they should accept input or not
     public static bool AcceptInput;
     public static bool acceptInput
     {
          get => GetAcceptInput();

          set
          {
               // Cursor calls happen only when the value changes, so setting the same value twice
               // does nothing. True locks the cursor only while max_gameState is Gameplay and
               // unlocks it in any other state; false always unlocks.
               if (AcceptInput != value)
               {
                    AcceptInput = value;
                    
                    if (AcceptInput)
                    {
                         if (GameManager.Instance.max_gameState == GameManager.GameState.Gameplay)
                         {
                              InputControl.LockCursor(Mouse.current);
                         }
                         else
                         {
                              InputControl.UnlockCursor(Mouse.current);
                         }

                    }
                    else
                    {
                         InputControl.UnlockCursor(Mouse.current);
                    }
               }
          }
     }

     public static bool AcceptInputConsole;
     public static bool acceptInputConsole
     {
          get
          {
               return AcceptInputConsole;
          }
          // Unlike acceptInput, this setter runs the cursor logic on every assignment, and false
          // locks the cursor rather than unlocking it.
          set
          {
               AcceptInputConsole = value;

               if (AcceptInputConsole)
               {
                    if (GameManager.Instance.max_gameState == GameManager.GameState.Gameplay)
                    {
                         InputControl.LockCursor(Mouse.current);
                    }
                    else
                    {
                         InputControl.UnlockCursor(Mouse.current);
                    }
               }
               else
               {
                    InputControl.LockCursor(Mouse.current);
               }
          }
     }

     public static bool AcceptInputPauseMenu;
     public static bool acceptInputPauseMenu
     {
          get
          {
               return AcceptInputPauseMenu;
          }
          // Follows the same rule as acceptInputConsole: true locks the cursor only during
          // Gameplay, and false locks it.
          set
          {
               AcceptInputPauseMenu = value;

               if (AcceptInputPauseMenu)
               {
                    if (GameManager.Instance.max_gameState == GameManager.GameState.Gameplay)
                    {
                         InputControl.LockCursor(Mouse.current);
                    }
                    else
                    {
                         InputControl.UnlockCursor(Mouse.current);
                    }
               }
               else
               {
                    InputControl.LockCursor(Mouse.current);
               }
          }
     }

     /// <summary>
     /// Reads the backing field with no side effects; the acceptInput getter goes through here.
     /// </summary>
     public static bool GetAcceptInput()
     {
          return AcceptInput;
     }
}
