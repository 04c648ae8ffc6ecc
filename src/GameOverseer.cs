/*
 * Watches over the running world: holds the actors by relationship index, names the current world
 * (the active scene) and whether the bonus ending is on, and exposes the achievements back end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverseer : MonoBehaviour
{
    public static GameOverseer Instance;
    public static TheAPI achievements = TheAPI.achievements;
    public static bool bonusEndingActivated;

    public ActorData[] actors;

    public static string CurrentWorld
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static bool HasBonusEndingActivated()
    {
        return bonusEndingActivated;
    }

    private void Awake()
    {
        Instance = this;
    }

    public ActorData GetActor(int index)
    {
        return actors[index];
    }
}
