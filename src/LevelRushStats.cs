/*
 * Holds the state of one level rush run. LevelRush.SetLevelRush fills it, and LevelRush updates it
 * as the run advances. The score is the negated timer, and RandomizeIndex builds the order in
 * which level slots are played.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class LevelRushStats
{
    public LevelRush.LevelRushType levelRushType;
    public long currentTimerMicroseconds;
    public int currentLevelIndex;
    public bool heavenRush;
    public int miraclesLeft;
    public int healthLeft;
    public int[] randomizedIndex;
    public bool shuffleLevelOrderMode;

    ////////////////////////////////////////////////////////////
    /// GetLevelRushScoreMicroseconds()
    /// I represent our score as negative values (as microseconds)
    /// because timespan is signed.  It makes for easy comparison
    /// inside the leaderboards / ranking system.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetLevelRushScoreMicroseconds()
    {
        // Example: 90,000,000 µs gives -90,000,000, so faster runs have larger scores.
        return -currentTimerMicroseconds;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RandomizeIndex(int numLevels, bool shuffleLevelOrder)
    {
        randomizedIndex = new int[numLevels];

        for (int i = 0; i < numLevels; i++)
        {
            randomizedIndex[i] = i;
        }

        // Each slot, from the end, swaps with a random slot at or before it. Example for 3 levels:
        // slot 2 swaps with one of 0 to 2, then slot 1 swaps with 0 or 1. Without shuffling, the
        // order stays 0, 1, 2, and 0 levels give an empty array.
        if(shuffleLevelOrder)
        {
            System.Random rng = new System.Random();
            int n = numLevels;
            while (n > 1)
            {
                int k = rng.Next(n--);
                int temp = randomizedIndex[n];
                randomizedIndex[n] = randomizedIndex[k];
                randomizedIndex[k] = temp;
            }
        }        
    }
}
