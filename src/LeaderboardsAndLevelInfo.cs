using UnityEngine;
using System.Runtime.CompilerServices;

public class LeaderboardsAndLevelInfo : MonoBehaviour
{
    public LevelInfo levelInfoRef;
    public Leaderboards leaderboardsRef;

    public InsightInfo insightInfoRef;


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetModeLevelRush(LevelRush.LevelRushType levelRushType, bool heavenRush)
    {
        levelInfoRef.SetModeLevelRush();
        
        
        leaderboardsRef.SetModeLevelRush(levelRushType, justRequestingScores: false, heavenRush: heavenRush);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevel(LevelData level, bool fromStore, bool isNewScore, bool skipNewScoreInitalDelay, bool justRequestingScores)
    {
        levelInfoRef.SetLevel(level,fromStore,isNewScore,skipNewScoreInitalDelay);
        
        if (insightInfoRef != null && level != null) insightInfoRef.SetLevel(level);
        leaderboardsRef.SetLevel(level, justRequestingScores);

    }

    // The panel slides in once it has a level or a level rush to show.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetInBoundState()
    {
        return leaderboardsRef != null && (leaderboardsRef.currentLevelData != null || leaderboardsRef.m_levelRushType != LevelRush.LevelRushType.None);
    }

    // The screen holding the panel was selected: fetch the shown board's scores afresh.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnScreenSelected()
    {
        leaderboardsRef.Refresh();
    }
}
