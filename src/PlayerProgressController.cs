/*
 * The player's progress context: named integers (such as having beaten hard mode) kept in
 * PlayerPrefs.
 */
using UnityEngine;

public class PlayerProgressController
{
    public const string beatHardModeENUM = "beatHardMode";

    private static PlayerProgressController _context;

    public static PlayerProgressController Context()
    {
        return _context ?? (_context = new PlayerProgressController());
    }

    public int GetInt(string key)
    {
        return PlayerPrefs.GetInt("progress." + key, 0);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt("progress." + key, value);
    }
}
