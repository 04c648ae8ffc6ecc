/*
 * Groups a list of cards with one lock condition; being serializable, it can be edited inline
 * inside another asset or component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DiscardLockData
{
    public enum Condition
    {
        AlwaysLocked = 0,
        InsightLevel_1 = 10
    }

    public List<PlayerCardData> cards;

    public DiscardLockData.Condition condition;
}
