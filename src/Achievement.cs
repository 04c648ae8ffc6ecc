/*
 * An achievement a relationship step grants: the criterion reported for it, and whether it is
 * granted once or each time.
 */
using System;

[Serializable]
public class Achievement
{
    public enum EAchievementType
    {
        ONE_TIME,
        REPEATABLE
    }

    public EAchievementType _achievementType;
    public string _achievementCriterion;
}
