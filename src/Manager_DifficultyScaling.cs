/*
 * Scene singleton holding the chosen difficulty.
 */
using UnityEngine;

/// <summary>
/// Holds the chosen difficulty, NORMAL by default, on the scene instance that last ran Awake.
/// </summary>
public class Manager_DifficultyScaling : MonoBehaviour
{
    public enum Difficulty
    {
        EASY,
        NORMAL,
        HARD
    }

    public static Manager_DifficultyScaling instance;

    public Difficulty difficulty = Difficulty.NORMAL;

    public void Awake()
    {
        instance = this;
    }
}
