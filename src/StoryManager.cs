/*
 * The story's flow: hub variables by name, the credits roll, and launching the next hit (mission).
 */
using UnityEngine;

public class StoryManager : MonoBehaviour
{
    public static StoryManager instance;
    public static bool creditsRolling;
    public bool hitLaunched;

    public void Awake() { instance = this; }

    public static void StartCredits() => creditsRolling = true;

    public static void SetHubVar(string varName, int value) => GameDataManager.SetHubVariable(varName, value);

    public static int GetHubVar(string varName)
    {
        int value = GameDataManager.GetHubVariable(varName);
        DebugService.Log(DebugLogChannel.Cheats, varName + " = " + value);
        return value;
    }

    // Accepts the mission on offer.
    public void LaunchHit()
    {
        hitLaunched = true;
        if (Game.Instance != null) Game.Instance.AcceptCurrentMission();
    }
}
