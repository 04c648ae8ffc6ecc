/*
 * Results of a level rush; after the dialogue that follows a failed rush, the rush starts again
 * from its level.
 */
using UnityEngine;

public class LevelRushResults : MonoBehaviour
{
    static LevelRushResults s_instance;

    public static LevelRushResults Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<LevelRushResults>();
        return s_instance;
    }

    public void OnRestartLevelRushAfterDialogueDone()
    {
        GameController.Instance.ReplayLevel();
    }
}
