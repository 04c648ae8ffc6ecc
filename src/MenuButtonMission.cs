/*
 * Shows one mission on a mission board and starts it when pressed. SetMissionData fills in and
 * localizes the name and builds a difficulty marker for the button's position. DoPlayMission
 * clears the mission's notification, loads save data into the mission manager and hands a scene
 * name to the front-end transition.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonMission : MenuButtonLockable
{
	public TextMeshProUGUI _textMissionName;

	public TorvaBexLocalizedText _textMissionNameLocalizedText;

	public MissionData _missionData;

	public TextMeshProUGUI _textMissionIndex;

	// Medal image and its backing of the mission's button, and the mission's first level (whose
	// unlock makes the button interactable).
	public Image _imageMission;

	public Image _imageMissionBG;

	public LevelData _levelData;

	/// <summary>
	/// When displayIndex is below the mission's maximum difficulty, GUI text is built from two icon
	/// tags; index 2 gives [icon=261] and [icon=262]. Otherwise one tag is chosen by whether the
	/// current difficulty is past this index. _levelData is null when the mission has no levels.
	/// </summary>
	public void SetMissionData(MissionData d, int displayIndex)
	{
		_missionData = d;
		_levelData = Enumerable.FirstOrDefault(d.levels);
		_textMissionName.text = d.missionDisplayName;
		TorvaBexLocalizedText missionNameText = _textMissionName.GetComponent<TorvaBexLocalizedText>();
		missionNameText.SetKey(d.missionDisplayName);
		missionNameText.Localize();
		if (_textMissionIndex != null)
		{
			if (displayIndex < _missionData.GetMaximumDifficultyFromMaxStates())
			{
				_textMissionIndex.text = LOC_DatabaseManager.instance.GetText("FIELD.$_MissionDifficulty", $"[icon={displayIndex}{61}]", $"[icon={displayIndex}{62}]");
			}
			else if (_missionData.GetCurrentDifficulty() > displayIndex)
			{
				_textMissionIndex.text = $"[icon={61}]";
			}
			else
			{
				_textMissionIndex.text = $"[icon={62}]";
			}
		}
	}

	public void DoPlayMission()
	{
		if (_missionData != null)
		{
			NotificationManager.instance.RemoveNotification(new NotificationData(NotificationType.Mission, _missionData.missionDisplayName, "", isAvailable: true));
		}
		FeMgr feManager = FeMgr.instance;
		MissionManager.instance.TryPopulateDataFromSaveFile();
		if (feManager != null)
		{
			// The scene name joins the manager's level with the mission's own and always ends in
			// _area: town becomes town_area, and town_area stays as it is. With no front-end
			// manager nothing loads, but the notification and save data are still handled.
			string levelName = MissionManager.instance.GetMissionLevelToLoad() + (_missionData != null ? _missionData.GetMissionLevelToLoad() : "");
			if (!levelName.EndsWith("_area"))
			{
				levelName += "_area";
			}
			feManager.cluTransition.isOnSceneDelay = true;
			feManager.cluTransition.LoadScene(levelName, feManager, this, "MissionBoard._missionPlayed");
		}
	}
}
