/*
 * Scene singleton for a level in play: its game state (playing, paused, cutscene) with the state
 * to return to, the pause menu's pause, restarting the current scene, and the level's camera
 * controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayController : MonoBehaviour
{
    public enum State
    {
        Playing,
        Paused,
        TimelineCutscene
    }

    public static GameplayController _instance;
    public static GameplayController instance { get { return _instance; } }

    public CustomCameraController customCameraController;
    public MonoBehaviour cardController;
    public State currentState;
    public State previousState;
    public bool isPlaying;

    public void Awake()
    {
        _instance = this;
        isPlaying = true;
    }

    public void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    public void SetState(State newState)
    {
        previousState = currentState;
        currentState = newState;
    }

    public void ResumeToPreviousGameState()
    {
        SetState(previousState);
    }

    public bool GetIsPaused()
    {
        return currentState == State.Paused;
    }

    public void PauseMenuSetPause(bool paused)
    {
        if (paused == GetIsPaused())
            return;
        if (paused)
            SetState(State.Paused);
        else
            ResumeToPreviousGameState();
        Time.timeScale = paused ? 0f : 1f;
    }

    public void RestartCurrentScene(bool immediate = false, bool playRestartSound = false)
    {
        Time.timeScale = 1f;
        // A level that Game plays is loaded afresh by Game (as the pause's restart does); a lone scene reloads.
        if (Game.Instance != null && Game.Instance.GetCurrentLevel() != null)
        {
            Game.Instance.PlayCurrentLevel();
            return;
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
