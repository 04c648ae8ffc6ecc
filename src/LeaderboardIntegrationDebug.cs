/*
 * Builds generated leaderboard data and feeds it to a Leaderboards panel. LoadLeaderboardForLevel
 * stores the panel and callback in static fields. It then fills 100 global scores ranked 1 to 100
 * through SpoofScoreData and a fixed seven-entry friend list, and calls OnLoadComplete at once, so
 * loading is synchronous. OnLoadComplete calls the panel's non-public UpdateUserInformation
 * through reflection, fires the callback with success and drops the panel reference.
 * SetLeaderboardNull writes fixed user statistics into the panel and passes three entries to its
 * DisplayScores_AsyncRecieve by reflection.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Profiling;

public static class LeaderboardIntegrationDebug
{
    /// <summary>
    /// Signature for load-completion callbacks; offline defaults to false, so a caller reporting
    /// plain success or failure may leave it out.
    /// </summary>
    public delegate void LeaderboardLoadedCallback(bool result, bool offline = false);

    /// <summary>
    /// Kept across loads: LoadLeaderboardForLevel replaces it only when given a non-null callback,
    /// so a later load without one reuses the earlier callback.
    /// </summary>
    public static LeaderboardLoadedCallback onLeaderboardLoadingCompleteCallback;     

    /// <summary>
    /// Rebuilt by each load with seven entries; SetLeaderboardNull reports its Count as the friend
    /// score count.
    /// </summary>
    public static List<int> friendScoreIndices;
    /// <summary>
    /// Rebuilt by each load; entry i holds rank i + 1, which SetLeaderboardNull relies on when it
    /// turns a rank into a list index.
    /// </summary>
    public static List<ScoreData> globalScores;
    /// <summary>
    /// OnLoadComplete sets this to null after notifying, so SetLeaderboardNull needs it assigned
    /// again first.
    /// </summary>
    public static Leaderboards leaderboardsRef;

    // Returns null if not found
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ScoreData GetScoreDataForGlobalRank(int globalRank, bool friendsOnly)
    {
        List<ScoreData> scoreDatas = globalScores;

        ScoreData scoreData = null;

        if (scoreDatas == null)
        {
            return scoreData;
        }

        // The scan does not stop at a match: if several entries share the rank, the last one is
        // returned. No match, or no load yet, gives null.
        foreach (var data in scoreDatas)
        {
            if (data._ranking == globalRank)
            {
                scoreData = data;
            }
        }

        return scoreData;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadLeaderboardForLevel(Leaderboards newRef, LeaderboardLoadedCallback newCallback = null)
    {
        if(newCallback != null)
        {
            onLeaderboardLoadingCompleteCallback = newCallback;
        }

        leaderboardsRef = newRef;

        friendScoreIndices = new List<int>() {
        12,13,15,34,98,143,232
        };

        globalScores = new List<ScoreData>() {
        SpoofScoreData(1, false), SpoofScoreData(2, false), SpoofScoreData(3, false), SpoofScoreData(4, false), SpoofScoreData(5, false),
        SpoofScoreData(6, false),SpoofScoreData(7, false), SpoofScoreData(8, false), SpoofScoreData(9, false), SpoofScoreData(10, false),
        SpoofScoreData(11, false), SpoofScoreData(12, false),SpoofScoreData(13, false), SpoofScoreData(14, false), SpoofScoreData(15, false),
        SpoofScoreData(16, false), SpoofScoreData(17, false),SpoofScoreData(18, false), SpoofScoreData(19, false), SpoofScoreData(20, false),
        SpoofScoreData(21, false), SpoofScoreData(22, false),SpoofScoreData(23, false), SpoofScoreData(24, false), SpoofScoreData(25, false),
        SpoofScoreData(26, false), SpoofScoreData(27, false),SpoofScoreData(28, false), SpoofScoreData(29, false), SpoofScoreData(30, false),
        SpoofScoreData(31, false), SpoofScoreData(32, false),SpoofScoreData(33, false), SpoofScoreData(34, false), SpoofScoreData(35, false),
        SpoofScoreData(36, false), SpoofScoreData(37, false),SpoofScoreData(38, false), SpoofScoreData(39, false), SpoofScoreData(40, false),
        SpoofScoreData(41, false), SpoofScoreData(42, false),SpoofScoreData(43, false), SpoofScoreData(44, false), SpoofScoreData(45, false),
        SpoofScoreData(46, false), SpoofScoreData(47, false),SpoofScoreData(48, false), SpoofScoreData(49, false), SpoofScoreData(50, false),
        SpoofScoreData(51, false), SpoofScoreData(52, false),SpoofScoreData(53, false), SpoofScoreData(54, false), SpoofScoreData(55, false),
        SpoofScoreData(56, false), SpoofScoreData(57, false),SpoofScoreData(58, false), SpoofScoreData(59, false), SpoofScoreData(60, false),
        SpoofScoreData(61, false), SpoofScoreData(62, false),SpoofScoreData(63, false), SpoofScoreData(64, false), SpoofScoreData(65, false),
        SpoofScoreData(66, false), SpoofScoreData(67, false),SpoofScoreData(68, false), SpoofScoreData(69, false), SpoofScoreData(70, false),
        SpoofScoreData(71, false), SpoofScoreData(72, false),SpoofScoreData(73, false), SpoofScoreData(74, false), SpoofScoreData(75, false),
        SpoofScoreData(76, false), SpoofScoreData(77, false),SpoofScoreData(78, false), SpoofScoreData(79, false), SpoofScoreData(80, false),
        SpoofScoreData(81, false), SpoofScoreData(82, false),SpoofScoreData(83, false), SpoofScoreData(84, false), SpoofScoreData(85, false),
        SpoofScoreData(86, false), SpoofScoreData(87, false),SpoofScoreData(88, false), SpoofScoreData(89, false), SpoofScoreData(90, false),
        SpoofScoreData(91, false), SpoofScoreData(92, false),SpoofScoreData(93, false), SpoofScoreData(94, false), SpoofScoreData(95, false),
        SpoofScoreData(96, false), SpoofScoreData(97, false),SpoofScoreData(98, false), SpoofScoreData(99, false), SpoofScoreData(100, false)
        };
        // Completion runs before this method returns, so the caller's callback fires inside this
        // call.
        OnLoadComplete();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ScoreData SpoofScoreData( int ranking, bool userScore)
    {

        ScoreData data = new ScoreData();
        data._ranking = ranking;
        data._userScore = userScore;
        // Integer division makes scores fall with rank: rank 1 scores 1000000, rank 3 scores
        // 333333, rank 7 scores 142857. A ranking of 0 throws DivideByZeroException.
        data.score = (int)(1000000 / ranking);

        return data;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLeaderboardNull()
    {
        leaderboardsRef.SetLeaderboardStatsCallback(null);

        // The Profiler samples only label sections in the Unity Profiler and do not change any
        // result.
        Profiler.BeginSample("UpdateUserInformation");
        leaderboardsRef.userName = "dummyUsername";
        leaderboardsRef.highestRanking = 100;
        leaderboardsRef.userRanking = 7;
        leaderboardsRef.userFriendRanking = 4;

        leaderboardsRef.scoreCountGlobal = 100;
        leaderboardsRef.scoreCountFriends = friendScoreIndices.Count;

        Profiler.EndSample();
        // find the best user score

        Profiler.BeginSample("Get the best score");
        // Lowest rank among entries flagged as the user's score, or 0 when none is flagged; the
        // generated list flags none, so this stays 0 after a plain load.
        int bestRank = 0;
        if (globalScores != null) {
            foreach (ScoreData data in globalScores)
            {
                if (data._userScore != true) continue;

                if (bestRank == 0 || data._ranking < bestRank)
                {
                    bestRank = data._ranking;
                }
            }
        }
        Profiler.EndSample();
        

        Profiler.BeginSample("Assign prop scores");
        ScoreData[] propScores = new ScoreData[3];
        for (int i = 0; i < 3; i++)
        {
            // u turns a 1-based rank into a list index. With bestRank 0 the three entries are
            // indices 0 to 2 (ranks 1 to 3); with bestRank 5, u is 1 and they are indices 4 to 6
            // (ranks 5 to 7).
            int u = bestRank > 0 ? 1 : 0;
            propScores[i] = globalScores[(bestRank - u) + (i)];
        }
        Profiler.EndSample();


        // The method is found by its name string, so renaming it on Leaderboards breaks this call
        // only at run time.
        var method = leaderboardsRef.GetType().GetMethod("DisplayScores_AsyncRecieve", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        method.Invoke(leaderboardsRef, new object[] { propScores, true });


        
    } 

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnLoadComplete()
    {
        // Looked up by name as a non-public instance method and invoked with no arguments, so it
        // must keep an empty parameter list.
        var method = leaderboardsRef.GetType().GetMethod("UpdateUserInformation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        method.Invoke(leaderboardsRef, new object[0]);

        // Runs before the reference is cleared, so the callback can still use leaderboardsRef.
        onLeaderboardLoadingCompleteCallback?.Invoke(result:true, offline:false);


        leaderboardsRef = null;
    }

}
