/*
 * How one level rush mode is set up: whether its runs go to the leaderboards.
 */
using System;

[Serializable]
public class LevelRushSetupData
{
    public bool enableLeaderboards = true;
}
