/*
 * Bundles what one leaderboard load needs: the level, the panel to fill, the completion callback,
 * and the rush type and heaven-rush flag.
 */
using System.Runtime.CompilerServices;

public struct LeaderboardRequest
{
    public LevelData _levelData;
    public Leaderboards _leaderboardsRef;
    public LeaderboardIntegrationSteam.LeaderboardLoadedCallback _newCallback;
    public LevelRush.LevelRushType _levelRushType;
    public bool _heavenRush;


    [MethodImpl(MethodImplOptions.NoInlining)]
    public LeaderboardRequest(LevelData levelData, Leaderboards leaderboardsRef, LeaderboardIntegrationSteam.LeaderboardLoadedCallback newCallback, LevelRush.LevelRushType levelRushType, bool heavenRush, bool justRequestingScores)
    {
        _levelData = levelData;
        _leaderboardsRef = leaderboardsRef;
        _newCallback = newCallback;
        _levelRushType = levelRushType;
        _heavenRush = heavenRush;
    }
}
