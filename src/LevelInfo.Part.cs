/*
 * The rest of LevelInfo: the live panel and the level it shows, the sidequest crystal animator and
 * medal flags its panel reads, and the localization hooks that refresh its localized texts.
 */
using UnityEngine;

public partial class LevelInfo
{
    public UIAnimatorHelper _sidequestCrystalAnimator;
    public bool cheatSecondMedal;
    public bool m_levelHasNewBestTime;

    public static LevelInfo _instance;
    // The live level info panel, found the first time it is asked for.
    public static LevelInfo instance { get { if (_instance == null) _instance = FindObjectOfType<LevelInfo>(); return _instance; } }

    public LevelData Level_Data => _currentLevel;

    public void Localize()
    {
        foreach (TorvaBexLocalizedText text in GetComponentsInChildren<TorvaBexLocalizedText>(true))
        {
            text.Localize();
        }
    }

    public void SetKey(string key)
    {
        _levelNameText_Localized.SetKey(key);
    }
}
