/*
 * The hub of the menu scene (the live one is _instance, set when it wakes) with the parts Game
 * drives: its UI controller, whiteboard, input, music, action camera and laser timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Global
{
    public partial class Hub : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last Hub to wake is the one used.
        /// </summary>
        public static Hub _instance;

        // IDs of the characters the dialogue actors treat specially (their actor IDs).
        public static class CharacterID
        {
            public const string REI = "rei";
            public const string KITTY = "kitty";
            public const string NONE = "";
        }

        public class Whiteboard
        {
            public Animator whiteboardAnimator;
            public bool shown;
            /// <summary>
            /// Only records the requested state in shown; the animator is not touched here.
            /// </summary>
            public void MoveWhiteboard(bool show) => shown = show;
        }

        public class HandSlideController
        {
            public Whiteboard whiteboard = new Whiteboard();
        }

        public class CameraController
        {
            public bool on;
            /// <summary>
            /// Records the requested state in on.
            /// </summary>
            public void ToggleCamera(bool on) => this.on = on;
        }

        public class HubInputManager
        {
            public List<int> _authorizedControlPointIndices = new List<int>();
            public List<int> _lockedInCampaignPoints = new List<int>();
            public CameraController cameraController = new CameraController();
        }

        public class DialogueSource
        {
            public string menuMusic;
            public string menuAmbiance;
            /// <summary>
            /// A null track falls back to "menu"; PlayMenuAmbiance below does the same.
            /// </summary>
            public void PlayMenuMusic(string track) => menuMusic = track ?? "menu";
            public void PlayMenuAmbiance(string track) => menuAmbiance = track ?? "menu";
        }

        public class MusicLoopState
        {
            public DialogueSource dialogueSource = new DialogueSource();
        }

        public class ActionCamera
        {
            public string currentPath;
            /// <summary>
            /// Records the path ID in currentPath as the one now playing.
            /// </summary>
            public void PlayActionCameraIteration(string pathID) => currentPath = pathID;
        }

        public class LaserManager
        {
            // Seconds the level's lasers run.
            public uint m_limit;
        }

        /// <summary>
        /// Defaults to the menu scene's name as Game defines it.
        /// </summary>
        public string SCENE_NAME = Game.MENU_SCENE_NAME;
        public bool STAGED;
        public bool lockoutInput;
        public bool playerInput;
        public int controlPointInput;
        public int cursorTexture;
        public MainMenu.State MENU_ACTIVE_STATE;
        public UIController UIController;
        public MonoBehaviour _placeholderPlayer;
        public Transform m_playerStart;
        public LevelData _currentLevel;
        public Playlist resumePlaylist;
        public Playlist storedPlaylist;
        public HandSlideController _handSlideController = new HandSlideController();
        public HubInputManager _hubInputManager = new HubInputManager();
        public MusicLoopState _musicLoopState = new MusicLoopState();
        public ActionCamera actionCamera = new ActionCamera();
        public LaserManager laserManager = new LaserManager();

        public void Awake()
        {
            _instance = this;
            // A UIController set in the inspector is kept; otherwise the first one in the scene is
            // used.
            if (UIController == null) UIController = FindObjectOfType<UIController>();
        }

        public void ResetCursor() => cursorTexture = 0;
        public void UpdateCursorTextures(int index) => cursorTexture = index;
        public void SetPlayerInput(bool on) => playerInput = on;
        public void SetControlPointInput(int index) => controlPointInput = index;
        /// <summary>
        /// Switches the whole GameObject, so the hub's own Unity callbacks stop while it is off.
        /// </summary>
        public void ToggleHub(bool on) => gameObject.SetActive(on);

        // Input stops while the game window is out of focus.
        public void CheckLostFocus()
        {
            // Only sets the lockout; it is not cleared here when focus comes back.
            if (!Application.isFocused) lockoutInput = true;
        }

        // Hands the level's playlists their current level.
        public void UpdatePlaylistAttributes(bool reset)
        {
            // The level is filled in only when none is set yet; it comes from Game's current
            // level, or stays null without a Game.
            if (_currentLevel == null) _currentLevel = Game.Instance != null ? Game.Instance._currentLevel : null;
        }

        public void PlayDialoguePlaylistThenAction(Playlist playlist, Action then = null)
        {
            // Dialogue pushes are queued on Game's playlist, and the other actions run at once in
            // list order. The callback therefore fires right after queuing, not after the dialogue
            // plays, and it fires even when nothing ran.
            if (playlist != null && Game.Instance != null)
                foreach (IPlaylistAction a in playlist.data)
                    if (a is DialoguePush push) Game.Instance.playlist.EnqueueDialoguePush(this, push, true);
                    else a.Run();
            then?.Invoke();
        }

        public void PlayIndependentPlaylist(Playlist playlist) => PlayDialoguePlaylistThenAction(playlist);

        // Cutscenes are video; with none to show, each ID is passed straight through.
        public void PlayCutsceneCinematicThenAction(string[] cutsceneIDs, Action then)
        {
            // Each ID is only logged, and the callback fires at once.
            foreach (string id in cutsceneIDs) Debug.Log("Hub :: cutscene " + id);
            then?.Invoke();
        }

        public IEnumerator PlayHubActionPlaylist(HubActionPlaylist playlist)
        {
            // The playlist's dialogue is queued first, then the routine waits on Game's own run of
            // the playlist.
            if (playlist.dialoguePlaylist != null && Game.Instance != null) Game.Instance.playlist.EnqueueDialoguePush(this, playlist.dialoguePlaylist, true);
            yield return Game.Instance.PlayHubActionPlaylist(playlist);
        }
    }
}
