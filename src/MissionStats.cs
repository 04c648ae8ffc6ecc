/*
 * Serializable progress of one mission: its in-progress flag, farthest level, archive unlock,
 * identity fields and per-level stats.
 */
using System;

[Serializable]
public class MissionStats
{
	public bool _missionInProgress;

	public int _farthestLevel;

	public bool _archiveUnlocked = false;

	public string missionName;
	public string missionID;
	public int missionNumber;
	public int medalRequirement;
	public bool active;
	public LevelStats[] levels;
}
