/*
 * Loads the city and its levels: whether the player is in the city or in a level, and going
 * back to the neutral (no level) state.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    static LevelLoader s_instance;
    public bool _isInCityLevel;
    public bool isInLevel;

    public static LevelLoader Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<LevelLoader>();
        return s_instance;
    }

    public bool GetIsInCityLevel() => _isInCityLevel;
    public void SetIsInCityLevel(bool inCity) => _isInCityLevel = inCity;

    public void GoToNeutral()
    {
        isInLevel = false;
        _isInCityLevel = false;
    }
}
