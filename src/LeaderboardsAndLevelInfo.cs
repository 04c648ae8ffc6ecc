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
        
        
        leaderboardsRef.SetLevel(level, justRequestingScores);

    }
}
