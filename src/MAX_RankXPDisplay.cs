/*
 * Rank arithmetic of the rank display: ranks count up from 1 through grades, and every
 * PLAYER_RANK_GRADE_NAMES_COUNT grades share one rank title.
 */
using System;

public static class MAX_RankXPDisplay
{
    public const int PLAYER_RANK_GRADE_NAMES_COUNT = 5;

    public static int GetCurrentGradeIndex(int rank)
    {
        return Math.Max(rank - 1, 0);
    }

    public static int GetPlayerRankIndex(int rank)
    {
        return GetCurrentGradeIndex(rank) % PLAYER_RANK_GRADE_NAMES_COUNT;
    }
}
