/*
 * Converts between leaderboard integers and in-game times for three kinds of board. The readers
 * used by GetScoreDataAtGlobalRank pass the stored score through as the time, and only the
 * per-level reader adds a medal from the level's targets. The upload builders read RunManager's
 * timers and run data to produce the score, and for rush and global boards they also produce the
 * detail int. Per-level upload scores are scaled by loops, extra HP, undo use and difficulty.
 */
using UnityEngine;

public static class LeaderboardScoreCalculation
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetLevelRushScoreData(int scoreMilliseconds, int numberOfIncompleteLevelsParam, out int timeMilliseconds)
    {
        timeMilliseconds = scoreMilliseconds;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetGlobalNeonScoreData(int scoreInCentiseconds, int numLevelsCompletedParam, out int timeCentiseconds)
    {
        timeCentiseconds = scoreInCentiseconds;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetLevelScoreData(int scoreMilliseconds, LevelData levelData, out int timeMilliseconds, out int medalAchieved)
    {
        medalAchieved = 0;
        // Medal 1 at or under the author score, 2 at or under silver, 3 at or under bronze,
        // otherwise 0. For example, 41000 ms with targets 40000, 45000 and 50000 gives 2.
        if (scoreMilliseconds <= levelData.leaderboardAuthorScore)
        {
            medalAchieved = 1;
        }
        else
        {
            if (scoreMilliseconds <= levelData.leaderboardSilverTarget)
            {
                medalAchieved = 2;
            }
            else
            {
                if (scoreMilliseconds <= levelData.leaderboardBronzeTarget)
                {
                    medalAchieved = 3;
                }
            }
        }
        timeMilliseconds = scoreMilliseconds;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetGlobalNeonScoreUploadData(out int score, out int scoreParam)
    {
        RunManager runManager = RunManager.Instance;
        RunData currentRunData = runManager.GetCurrentRunData();

        // The detail int counts task levels plus other completed levels. The score is the speedrun
        // timer rounded to milliseconds; for example, 123.4567 s becomes 123457.
        int numLevelsCompleted = currentRunData.GetNumTaskLevelsCompleted() + currentRunData.GetNumOtherLevelsCompleted();
        var time = runManager.SpeedrunTimer;

        int totalMilliseconds = Mathf.RoundToInt(1000f * time);
        scoreParam = numLevelsCompleted;
        score = totalMilliseconds;

        Debug.Log("Number of completed task and rush levels = " + numLevelsCompleted + " time ms = " + totalMilliseconds);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetLevelRushScoreUploadData(out int score, out int scoreParam)
    {
        RunManager runManager = RunManager.Instance;
        RunData currentRunData = runManager.GetCurrentRunData();

        var time = runManager.SpeedrunTimer;

        // When the completion text starts with a number followed by " of ", level rush mode adds
        // 2.2 s for each level after the first. Text beginning "5 of" adds 8.8 s.
        if (LevelRush.LevelCompleteText != "")
        {
            var i = LevelRush.LevelCompleteText.IndexOf(" of ");
            if (i != -1)
            {
                var levelsCompletedStr = LevelRush.LevelCompleteText.Substring(0, i);
                int levelCompleted = int.Parse(levelsCompletedStr);
                time += runManager.gameMode == GameMode.LevelRush ? ((levelCompleted - 1) * 2.2f) : ((levelCompleted - 1) * 0.0f);
            }
        }

        int totalMilliseconds = Mathf.RoundToInt(1000f * time);

        // The detail int is the length of the run's level rush operation history.
        scoreParam = currentRunData.levelRushLevelOperationHistory.Length;
        score = totalMilliseconds;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void GetLevelScoreUploadData(LevelData levelData, out int score)
    {
        int loops = StatBasedPerformanceTuner.GetStatLoops(levelData.levelID);
        int currentHP = StatBasedPerformanceTuner.GetStatPlayerHP(levelData.levelID);

        // The multiplier starts at 1, becomes the excess HP plus 1 when HP is above the level's
        // hp, and gains 2 more when HP is above 3. Example: level hp 3, HP 5, loops 1, difficulty
        // 2, timer 30 s gives a multiplier of 5. The time becomes 30 + 3*2*5 = 60, then 60*2.5 =
        // 150 s, which is 150000. With a multiplier of 1, the time is halved.
        int multiplier = 1;
        if (currentHP > levelData.hp)
        {
            multiplier = currentHP - levelData.hp + 1;
        }
        if (currentHP > 3)
        {
            multiplier += 2;
        }

        var runManager = RunManager.Instance;
        var time = runManager.speedrunLevelTimer + ((loops + (currentHP > 3 ? 2.0f : 0.0f)) * (int)levelData.difficultyRating * 5);

        // Undo adds 15% before the multiplier is applied.
        if (runManager.usedUndo)
        {
            time *= 1.15f;
        }

        time *= (multiplier * 0.5f);

        int totalMilliseconds = Mathf.RoundToInt(1000f * time);

        score = totalMilliseconds;
    }
}
