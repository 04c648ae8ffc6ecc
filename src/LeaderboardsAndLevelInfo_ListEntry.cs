/*
 * One entry of the leaderboard and level info list; once spawned, its label is replaced with its
 * localized text.
 */
using UnityEngine;

public class LeaderboardsAndLevelInfo_ListEntry : MonoBehaviour
{
    public TorvaBexLocalizedText _label;

    public void MenuTextReplaceOnSpawn()
    {
        if (_label != null)
            _label.Localize();
    }
}
