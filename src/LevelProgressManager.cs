/*
 * Keeps the level set the player is playing through and how far into it the story has come,
 * for the tip conditions that ask which level is current or farthest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelProgressManager : MonoBehaviour
{
	[Serializable]
	public class LevelSet
	{
		public List<LevelData> allLevels;

		public int IndexOfLevel(LevelData level)
		{
			return allLevels.IndexOf(level);
		}
	}

	public static LevelProgressManager instance;

	public LevelSet selectedLevelSet;

	public int highestLevelSetCompleted;

	private void Awake()
	{
		instance = this;
	}
}
