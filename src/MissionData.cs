using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "missiondata.asset", menuName = "Alice/Mission Data")]
public class MissionData : ScriptableObject
{
	public enum MissionType
	{
		MainQuest = 0,
		SideQuest = 1
	}

	public string missionID;

	public string missionDisplayName;

	public List<LevelData> levels;

	public string musicID;

	public int medalsRequired;

	public HubContentData hubContentData;

	public MissionType missionType;

	public List<MissionDialogue> missionDialogues;
}
