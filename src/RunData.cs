/*
 * What one run has done: the task and other levels completed and the level rush levels played.
 */
using System.Collections.Generic;

public class RunData
{
    public int numTaskLevelsCompleted;
    public int numOtherLevelsCompleted;
    public string[] levelRushLevelOperationHistory = new string[0];

    public int GetNumTaskLevelsCompleted() { return numTaskLevelsCompleted; }

    public int GetNumOtherLevelsCompleted() { return numOtherLevelsCompleted; }
}
