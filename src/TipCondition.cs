/*
 * Decides whether one tip condition holds, using LevelProgressManager and the scene's LevelRefs.
 * The quest and boss checks read level data. The level checks compare the index of the current or
 * furthest completed level with the index of the level whose ID is in tipDataString. Every check
 * returns false when LevelProgressManager is missing.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class TipCondition
{
	public enum TipConditionType
	{
		OnLevelBefore = 0,
		OnLevelAfter = 100,
		OnLevel = 0xC8,
		IsMainQuest = 0x12C,
		IsSidequest = 0x190,
		IsBossFight = 0x1F4,
	}

	public enum CurrentLevelType
	{
		CurrentLevel = 0,
		CurrentFarthestStoryLevel = 100,
	}

	public TipConditionType tipType;

	[Tooltip("Used for Level ID")]
	public string tipDataString;

	public CurrentLevelType currentLevelType;

	public static bool debugMode;

	public bool Evaluate()
	{
		switch (tipType)
		{
		// The quest checks index the level set by highestLevelSetCompleted, not the level being
		// played.
		case TipConditionType.IsMainQuest:
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			return LevelProgressManager.instance.selectedLevelSet.allLevels[LevelProgressManager.instance.highestLevelSetCompleted].location.isMainQuest;
		case TipConditionType.IsSidequest:
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			return !LevelProgressManager.instance.selectedLevelSet.allLevels[LevelProgressManager.instance.highestLevelSetCompleted].location.isMainQuest;
		case TipConditionType.IsBossFight:
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			if (LevelRefs.instance == null)
			{
				return false;
			}
			// The boss check uses the LevelRefs singleton's levelID as the index, not a scene
			// search.
			return LevelProgressManager.instance.selectedLevelSet.allLevels[LevelRefs.instance.levelID].combatIntensity == LevelData.CombatIntensity.Boss;
		case TipConditionType.OnLevel:
		{
			// GetCurrentLevelIndex returns -1 when there is no LevelRefs. Example: with
			// tipDataString naming the level at index 4 and the current index 6, OnLevelAfter is
			// true and OnLevelBefore false; with no LevelRefs, OnLevelBefore is true for any level
			// at index 0 or above.
			int currentLevelIndex = GetCurrentLevelIndex();
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			return currentLevelIndex == GetLevelIndex(tipDataString);
		}
		case TipConditionType.OnLevelAfter:
		{
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			int currentLevelIndex2 = GetCurrentLevelIndex();
			return currentLevelIndex2 > GetLevelIndex(tipDataString);
		}
		case TipConditionType.OnLevelBefore:
		{
			if (LevelProgressManager.instance == null)
			{
				return false;
			}
			int currentLevelIndex3 = GetCurrentLevelIndex();
			return currentLevelIndex3 < GetLevelIndex(tipDataString);
		}
		default:
			return false;
		}
	}

	public int GetLevelIndex(string levelID)
	{
		if (LevelProgressManager.instance == null)
		{
			return -1;
		}
		// Finds the first level with a matching levelID, then asks the level set for its index;
		// what a missing match gives is left to IndexOfLevel.
		return LevelProgressManager.instance.selectedLevelSet.IndexOfLevel(LevelProgressManager.instance.selectedLevelSet.allLevels.FirstOrDefault((LevelData t) => t.levelID == levelID));
	}

	public int GetCurrentLevelIndex()
	{
		if (LevelProgressManager.instance == null)
		{
			return -1;
		}
		// Searches the scene for LevelRefs on every call.
		LevelRefs levelRefs = UnityEngine.Object.FindFirstObjectByType<LevelRefs>();
		if (levelRefs == null)
		{
			return -1;
		}
		switch (currentLevelType)
		{
		case CurrentLevelType.CurrentLevel:
			// The LevelRefs levelID is used directly as the level index.
			return levelRefs.levelID;
		case CurrentLevelType.CurrentFarthestStoryLevel:
			return LevelProgressManager.instance.highestLevelSetCompleted;
		default:
			// Only an enum value outside the two defined ones reaches this, and it gives index 0.
			return 0;
		}
	}

	public string GetCurrentLevelID()
	{
		if (LevelProgressManager.instance == null)
		{
			return null;
		}
		LevelRefs levelRefs = UnityEngine.Object.FindFirstObjectByType<LevelRefs>();
		if (levelRefs == null)
		{
			return null;
		}
		// Mirrors GetCurrentLevelIndex but returns the level's ID string; other type values fall
		// back to the first level.
		switch (currentLevelType)
		{
		case CurrentLevelType.CurrentLevel:
			return LevelProgressManager.instance.selectedLevelSet.allLevels[levelRefs.levelID].levelID;
		case CurrentLevelType.CurrentFarthestStoryLevel:
			return LevelProgressManager.instance.selectedLevelSet.allLevels[LevelProgressManager.instance.highestLevelSetCompleted].levelID;
		default:
			return LevelProgressManager.instance.selectedLevelSet.allLevels[0].levelID;
		}
	}
}
