using System;

[Serializable]
public class MissionStats
{
	public bool _missionInProgress;

	public int _farthestLevel;

	public bool _archiveUnlocked = false;
}
