/*
 * Records one level run: a float timer in seconds, read back as whole microseconds or
 * centiseconds, and a growing array of enemy kills. Game calls Reset during level setup and adds
 * frame time to the timer in its own Update; OnEnemyKill stamps each kill with the timer and
 * updates the saved best Sevenster times.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class LevelPlaythrough
{
    public long microseconds;
    public string levelID;
    public float timer;
    public long m_levelRushOffsetMicroseconds;
    public EnemyKill[] enemyKills;

    [Serializable]
    public class EnemyKill
    {
        public  BaseDamageable.DamageableType type;
        public  float killTime;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetCurrentTimeMicroseconds()
    {
        // Truncates toward zero, e.g. timer 1.5 gives 1500000.
        return (long)(timer * 1000000f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetCurrentTimeCentiseconds()
    {
        // E.g. timer 1.237 gives 123 centiseconds, the unit used for best-time comparisons.
        return (long)(timer * 100f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(long maxLevelTime)
    {
        timer += Time.deltaTime;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OverrideLevelTimerMicroseconds(long val)
    {
        // Inverse of the microsecond getter, e.g. 2500000 sets timer to 2.5.
        timer = val / 1000000f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevelRushTimeMicroseconds(long time)
    {
        m_levelRushOffsetMicroseconds = time;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnemyKill(BaseDamageable.DamageableType newType)
    {
        // Needs enemyKills non-null (Reset sets it to an empty array); the List constructor throws
        // on null.
        List<EnemyKill> killList = new List<EnemyKill>(enemyKills);

        killList.Add(new LevelPlaythrough.EnemyKill()
        {
            type = newType,
            killTime = timer
        });

        enemyKills = killList.ToArray();

        // Update personal bests...

        long current = GetCurrentTimeCentiseconds();

        SaveData.BestSevenTime = SaveData.BestSevenTime.UpdateBestTime(newType == BaseDamageable.DamageableType.Sevenster, current, Game.GAME_MEDAL_NEARMISS_CENTISECONDS);
        // A new best pair is stored only when none exists or this time is strictly lower, so ties
        // keep the earlier entry.
        if(newType == BaseDamageable.DamageableType.Sevenster && (SaveData.BestSevenPair == null || current < SaveData.BestSevenPair.centiseconds))
        {
            SaveData.BestSevenPair = new SaveData.BestTimeEntry(current, LevelID);
        }
        SaveData.GameData.InvokeGameValueModifiedEvent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
        // The level ID and level-rush offset survive a reset.
        microseconds = 0L;
        timer = 0f;
        enemyKills = new LevelPlaythrough.EnemyKill[] { };
    }

    public EnemyKill[] EnemyKills
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => enemyKills;
    }

    public string LevelID
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => levelID;
    }
}
