using System;
using UnityEngine;

[Serializable]
public class HubAction
{
	public enum ActionState
	{
		Hidden = 0,
		Disabled = 0xA,
		Enabled = 0x14
	}

	public enum ActionType
	{
		None = 0,
		Conversation = 0xA,
		Location = 0x14,
		Item = 0x1E,
		BlockAction = 0x28,
		JobArchive = 0x32,
		ShopWeapons = 0x3C,
		Money = 0x46,
		ShopSidequests = 0x50,
		ContinueMission = 0x5A,
		SidequestArchive = 0x64,
		InfoPopup = 0x6E,
		SetOverrideObjective = 0x78,
		ClearOverrideObjective = 0x82,
		SetHubVariable = 0x8C,
		ReturnToHUB = 0x96,
		ShowCountdown = 0xA0,
		GlobalNeonScores = 0xAA,
		ContinueMissionFromMenu = 0xB4,
		ShowTitleCard = 0xBE,
		ShowRelationshipStatus = 0xC8,
		PlayMemorySidequest = 0xD2
	}

	[Tooltip("Every HubAction must have a unique ID")]
	public string ID;

	public bool hideContentIcon;

	public bool alwaysShowContentIcon;

	public bool showObjectiveMarker;

	public bool showObjectiveMarkerOnce;

	public bool confessionalUnlockFlag;

	public ActionType actionType;

	public ActionState defaultState = ActionState.Enabled;

	[Tooltip("Conditions can change the state of the Action based on variables. Multiple conditions that share the same goal state must all be true. If more than one state is true, the game prioritizes Enabled, then Disabled, then Hidden")]
	public HubActionConditions[] conditions;

	[Tooltip("If this is a conversation, show this character's name & portrait on the button")]
	public ActorData conversationDisplayActor;

	[Tooltip("Custom display text for the conversation button, if specified.")]
	public string customActionText;

	[Tooltip("This int defines how many time the conversation repeats itself before it attempts to use the Alt conversation. Negative value means it repeats indefinitely")]
	public int conversationRepetitions;

	[Tooltip("This is the path within the Ink file")]
	public string conversationID;

	[Tooltip("This conversation happens after the repetitions have run out. If the conversation ID is empty, the conversation becomes disabled")]
	public string conversationAfterRepetitionID;

	public LocationData locationData;

	public ItemData itemData;

	public PlayerCardData itemCardData;

	[Tooltip("This is for buying weapons. This is actually not used currently.")]
	public int moneyDelta;

	[Tooltip("This is for the main currency which allows players to buy sidequests")]
	public int moneySidequestDelta;

	[Tooltip("This is for the lore currency which allows the players to unlock more lore")]
	public int moneyLoreDelta;

	public string hubVar;

	public int hubVariableValue;

	[Tooltip("The override objective string to display in the UI.")]
	public string overrideObjective;

	[TextArea]
	public string popupMessage;

	public string playLevelID;

	// A card unlock the level script may swap for a random card of the same slot; forceRandomOverride
	// always swaps it.
	public bool randomizeCardUnlock;

	public bool forceRandomOverride;

	// Menu state of the action's button: its art, whether it is new or holds gifts, and a
	// notice when its state changes.
	public UnityEngine.Sprite thumbnailSprite;

	public bool _isNewContent;

	public bool _hasGifts;

	// Shown as a large button.
	public bool IsBig;

	public event Action OnActionsChanged;

	public bool IsAvailable() => defaultState == ActionState.Enabled;

	public bool IsLocked() => defaultState == ActionState.Disabled;

	public string GetDisplayName() => !string.IsNullOrEmpty(customActionText) ? customActionText : ID;

	public Action onCompleteCallback;

	// Map use: the area the action stands in, the actor it shows (by ID), the interactable that
	// offers it, and what runs when it is chosen.
	public string _area = "";
	public string _actor => conversationDisplayActor != null ? conversationDisplayActor.ID : "";
	public Interactable interactable;
	public Action onChosen;

	// The first condition of the action that the hub variables meet, or null.
	public HubActionCondition CheckAnyCondition()
	{
		if (conditions == null) return null;
		foreach (HubActionConditions group in conditions)
			if (group != null && group.conditions != null)
				foreach (HubActionCondition c in group.conditions)
					if (c != null && GameDataManager.hubVariables != null && GameDataManager.hubVariables.TryGetValue(c.variableID, out int v) && v == c.value) return c;
		return null;
	}
}
