/*
 * The main mode select screen: the difficulty the player chose, none until one is picked.
 */
using UnityEngine;

public class MainModeSelectScreen : MonoBehaviour
{
    public enum DifficultyMode
    {
        Casual,
        Easy,
        Medium,
        Hard
    }

    public static DifficultyMode? SelectedDifficulty;
}
