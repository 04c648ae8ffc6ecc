/*
 * The HUD's record of the player's rank: _playerDataLatest is the rank reached, and
 * _playerDataCached the rank the HUD has shown so far, brought up to date after a rank-up plays.
 */
using UnityEngine;

public class ScreenHUDCountdown : MonoBehaviour
{
    public class PlayerData
    {
        public int topLevel;

        public void UpdateTopLevel(int level, bool save = true)
        {
            topLevel = level;
            if (save)
                PlayerPrefs.SetInt("hud.topLevel", level);
        }
    }

    public static ScreenHUDCountdown Instance;

    public PlayerData _playerDataCached = new PlayerData();
    public PlayerData _playerDataLatest = new PlayerData();

    private void Awake()
    {
        Instance = this;
        _playerDataCached.topLevel = PlayerPrefs.GetInt("hud.topLevel", 0);
        _playerDataLatest.topLevel = ProgressionController.Instance != null ? ProgressionController.Instance.topLevel : _playerDataCached.topLevel;
    }
}
