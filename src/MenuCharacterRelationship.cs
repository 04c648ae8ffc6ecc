/*
 * Runs the relationship status screen, which shows one actor at a time from actorStatusList with
 * portrait, name, description, insight gems, XP bar, gift count and reward timeline. The Setup
 * methods choose the starting actor, and ChangeRelationshipStatusActor steps through the list
 * behind a wipe animation. SetActor refreshes every panel and ends in SetupLevelDisplay, while
 * _initXpAmount carries the XP the bar starts from across these calls. Awake sets a static
 * instance, and side buttons open the quest, conversation and memory screens for the current
 * actor.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using eToile;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine.InputSystem;

public class MenuCharacterRelationship : MenuScreen
{
    public enum ScreenMode
	{
		Intro = 0,
		Relationship = 10,
		Status = 20,
		StatusChange = 30
	}

	public UnityEngine.Transform portraitHolder;

	public UnityEngine.UI.Image characterPortrait;

	public UnityEngine.UI.Image characterPortraitUnmet;

	public UnityEngine.UI.Image characterPortraitShine;

	/// <summary>
	/// Set while an unmet actor is shown, so that Update keeps syncing the portrait effect texture
	/// every frame.
	/// </summary>
	public bool _updateCharacterPortraitEveryFrame;

	public TextMeshProUGUI characterName;

	public TorvaBexLocalizedText characterName_localized;

	public TextMeshProUGUI characterDescription;

	public UnityEngine.UI.Image characterBG;

	public UnityEngine.UI.Image BGSlasher;

	public MenuCharacterRelationshipGift giftDisplay;

	public Animator screenAnimator;

	public ActorData _currentActor;

	public MenuCharacterRelationshipRewardTimeline rewardDisplay;

	public MenuCharacterRelationshipGiftCounter giftCounter;

	public CanvasGroup statusGroup;

	public MenuButtonRelationshipStatusActor _actorButtonNext;

	public MenuButtonRelationshipStatusActor _actorButtonPrev;

	public Animator statusActorTransitionWipeAnimator;

	public UnityEngine.UI.Image[] statusActorTransitionWipeImages;

	public MenuCharacterRelationshipRewardArchive rewardArchive;

	[Tooltip("This list contains who is available to view in the Relationship Status window. Order matters for how they're displayed")]
	public List<ActorData> actorStatusList;

	/// <summary>
	/// Position of the current actor in actorStatusList. It is recomputed from _currentActor with
	/// IndexOf before each step.
	/// </summary>
	public int _currentStatusActorIndex;

	public float characterIntroHoldTime = 3.1666667f;

	/// <summary>
	/// XP the bar animates from. The no-argument setup resets it to 0, and every SetupLevelDisplay
	/// call overwrites it.
	/// </summary>
	public int _initXpAmount;

	public InsightXpGems insightGems;

	public InsightXpBar insightBar;

	public TextMeshProUGUI _nextTabButtonPromptText;

	public TextMeshProUGUI _previousTabButtonPromptText;

	public Color unmetActorColor;

	public string unmetActorNameLoc;

	public Coroutine _changeRelationshipStatusActorRoutine;

	public bool _actorHasSidequests;

	public bool _actorHasConversations;

	public bool _actorHasMemories;

	public bool _actorGivesSidequests;

	public bool _actorGivesConversations;

	public bool _actorGivesMemories;

	public bool _isVisible;

	public const float DURATION_FADE_IN = 0.5f;

	public const float DURATION_FADE_OUT = 0.5f;

	public const float DELAY_XP_BAR = 1f;

	public const float DELAY_XP_BAR_FILL = 0.75f;

	public const float DELAY_XP_OUTRO = 1f;

	public const float DURATION_STATUS_FADE_IN = 0.35f;

	public const float DURATION_STATUS_FADE_OUT = 0.25f;

	public static MenuCharacterRelationship _instance;

	public static MenuCharacterRelationship Instance()
	{
		return _instance;
	}

	/// <summary>
	/// The last instance to wake becomes the static instance. The reward archive starts hidden
	/// until a level-up in the level display shows it.
	/// </summary>
	public void Awake()
	{
		_instance = this;
		rewardArchive.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// A controller gets trigger sprites and a keyboard gets the tab bindings. The listener
	/// registered here reapplies prompt visibility whenever the select type changes.
	/// </summary>
	public void Start()
	{
		if (TorvaBexInputAssigner.instance.lastActiveActionUnit == TorvaBexInputAssigner.DeviceType.CONTROLLER)
		{
			_nextTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_XBOX", "<sprite tint=1 name=LT>");
			_previousTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_XBOX", "<sprite tint=1 name=RT>");
		}
		else
		{
			_nextTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_KB", LOC_Interface._BINDING_LTAB);
			_previousTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_KB", LOC_Interface._BINDING_RTAB);
		}
		UpdateButtonsPrompt();
		TorvaBexEventMgr.instance.AddListener(EventTypes.SelectTypeChanged, () => UpdateButtonsPrompt());
	}

	/// <summary>
	/// Makes the same prompt choice as Start, for a device change at runtime.
	/// </summary>
	public void OnInputDeviceChanged(InputDevice inputDevice)
	{
		if (TorvaBexInputAssigner.instance.lastActiveActionUnit == TorvaBexInputAssigner.DeviceType.CONTROLLER)
		{
			_nextTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_XBOX", "<sprite tint=1 name=LT>");
			_previousTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_XBOX", "<sprite tint=1 name=RT>");
		}
		else
		{
			_nextTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_KB", LOC_Interface._BINDING_LTAB);
			_previousTabButtonPromptText.text = LOC_DatabaseManager.instance.GetText("GUI.PRESS_KB", LOC_Interface._BINDING_RTAB);
		}
		UpdateButtonsPrompt();
	}

	/// <summary>
	/// The actor must be in actorStatusList, because its index is used directly. XP starts from the
	/// saved value, so a later meter animation begins at the current XP.
	/// </summary>
	public void SetupRelationshipStatus(ActorData actor)
	{
		FindAnyObjectByType<StatusPauseCanvasMenu>().showStatusTab = MenuScreenPauseMain.ScreenName.RELATIONSHIP;
		_currentStatusActorIndex = actorStatusList.IndexOf(actor);
		_initXpAmount = TorvaBexSaveManager.current.GetActorXp(actor.actorID);
		insightBar.ResetAmount();
		SetActor(actorStatusList[_currentStatusActorIndex]);
	}

	/// <summary>
	/// Shows the first actor, in list order, that the save marks as met and records its ID in a
	/// console flag; later met actors are skipped. If none is met and nothing is shown yet, index 0
	/// is shown. Otherwise the current actor is set again, so a found met actor goes through
	/// SetActor twice.
	/// </summary>
	public void SetupRelationshipStatus()
	{
		_currentStatusActorIndex = 0;
		_initXpAmount = 0;
		statusActorTransitionWipeAnimator.Rebind();
		bool foundMetActor = false;
		foreach (ActorData actorStatus in actorStatusList)
		{
			if (TorvaBexSaveManager.current.HasActorBeenMet(actorStatus.actorID) && !foundMetActor)
			{
				TorvaBexFungusEngine.current.consoleCommands.SetFlag("MenuCharacterRelationship.firstMetActor", actorStatus.actorID);
				SetActor(actorStatus);
				foundMetActor = true;
			}
		}
		if (_currentActor == null && actorStatusList.Count > 0)
		{
			SetActor(actorStatusList[_currentStatusActorIndex]);
		}
		else if (_currentActor != null)
		{
			SetActor(_currentActor);
		}
		insightBar.ResetAmount();
	}

	/// <summary>
	/// If a previous switch is still running, it is stopped first. The bar, gift count, gems and
	/// status panel are then snapped to the outgoing actor's values before the new switch starts.
	/// </summary>
	public void ChangeRelationshipStatusActor(bool next)
	{
		ActorData actorData = null;
		_currentStatusActorIndex = actorStatusList.IndexOf(_currentActor);
		actorData = _currentActor;
		if (_changeRelationshipStatusActorRoutine != null)
		{
			StopCoroutine(_changeRelationshipStatusActorRoutine);
			insightBar.RenderAmount(_initXpAmount);
			if (_currentActor != null)
			{
				giftCounter.SetGiftCount(_currentActor.actorID);
				int actorXp = TorvaBexSaveManager.current.GetActorXp(_currentActor.actorID);
				int displayedXp = actorXp;
				if (actorXp <= TorvaBexSaveManager.current.GetActorXp("medmayor"))
				{
					displayedXp = 0;
				}
				insightGems.SetGemAmountForInsight(_currentActor.actorID, GetHasMetActor(_currentActor), displayedXp, TorvaBexSaveManager.current.GetActorLevel(_currentActor.actorID));
				FindAnyObjectByType<StatusPauseCanvasMenu>().UpdateRelationshipStatus(actorData, displayedXp, TorvaBexSaveManager.current.GetActorLevel(actorData.actorID));
			}
		}
		_changeRelationshipStatusActorRoutine = StartCoroutine(ChangeRelationshipStatusActorRoutine(next));
		FindAnyObjectByType<StatusPauseCanvasMenu>().UpdateRelationshipStatus(actorData, TorvaBexSaveManager.current.GetActorXp(actorData.actorID), TorvaBexSaveManager.current.GetActorLevel(actorData.actorID));
	}

	public IEnumerator ChangeRelationshipStatusActorRoutine(bool next)
	{
		_updateCharacterPortraitEveryFrame = false;
		statusActorTransitionWipeAnimator.Play(next ? "slash_in_C" : "slash_in_C_reverse");
		UIAudioManager.instance.PlayUISound(UIAudioType.ACTIONSFX_TYPE.UI_SELECT);
		// Real-time waits keep running while the time scale is 0. The actor changes after 0.25 s
		// of the slash, and the transition then plays for 0.3 s before the outro.
		yield return new WaitForSecondsRealtime(0.25f);
		_currentStatusActorIndex = actorStatusList.IndexOf(_currentActor);
		// The index wraps at both ends: with 5 actors, next from index 4 gives 0 and previous from
		// 0 gives 4. If _currentActor is not in the list, IndexOf gives -1, so next shows index 0
		// and previous shows the last actor.
		int nextIndex = _currentStatusActorIndex + (next ? 1 : (-1));
		if (nextIndex < 0)
		{
			nextIndex = actorStatusList.Count - 1;
		}
		else if (nextIndex >= actorStatusList.Count)
		{
			nextIndex = 0;
		}
		ActorData actor = actorStatusList[nextIndex];
		SetActor(actor);
		statusActorTransitionWipeAnimator.Play(next ? "transition_B" : "transition_B_reverse");
		yield return new WaitForSecondsRealtime(0.3f);
		statusActorTransitionWipeAnimator.Play("slash_out_D");
	}

	/// <summary>
	/// Here, met means saved XP above zero, not the met flag that SetActor writes to the save.
	/// </summary>
	public static bool GetHasMetActor(ActorData actor)
	{
		return TorvaBexSaveManager.current.GetActorXp(actor.actorID) > 0;
	}

	public void SetActor(ActorData actor, bool hasMetActorMatters = true)
	{
		if (actor == null)
		{
			return;
		}
		// The global value read here is compared with six location names. Inside any of them, the
		// two listed actor IDs are shown as a clone of another registry actor, renamed medmayor;
		// the registry entry itself is left unchanged.
		string currentLocation = GlobalGameVars.array.GetValue(9);
		bool isOutsideSpecialLocations = currentLocation != "nemoMine" && currentLocation != "shtem" && currentLocation != "rvEntranceMad" && currentLocation != "rvTruck" && currentLocation != "apartmentMR" && currentLocation != "rvHumph";
		if (actor != null && (actor.actorID == "medmayor" || actor.actorID == "bm5001") && !isOutsideSpecialLocations)
		{
			(actor = Instantiate(GameActorRegistry.GetActorData("zi" + "w1.$_ZILMA.ZILMA"))).actorID = "medmayor";
		}
		_currentActor = actor;
		SetPortraitOffset(actor);
		bool animate = true;
		if (_isVisible)
		{
			StartCoroutine(SetRelationshipVisible(visible: false, animate, MenuCharacterRelationship.ScreenMode.StatusChange));
		}
		StartCoroutine(SetRelationshipVisible(visible: true, animate, MenuCharacterRelationship.ScreenMode.Status));
		characterName.SetText(LOC_DatabaseManager.instance.GetText(actor.displayName_loc));
		characterName.GetComponent<TorvaBexLocalizedText>().SetKey(actor.displayName_loc);
		characterName.GetComponent<TorvaBexLocalizedText>().actorRenderer = actor.GetPreviewCharacterFaceRenderer();
		characterName.GetComponent<TorvaBexLocalizedText>().Localize();
		int actorLevel = TorvaBexSaveManager.current.GetActorLevel(actor.actorID);
		int actorXp = TorvaBexSaveManager.current.GetActorXp(actor.actorID);
		int displayedXp = actorXp;
		// Shown XP is 0 whenever this actor's XP does not exceed medmayor's. With medmayor at 40,
		// an actor at 30 shows 0 and one at 55 shows 55, and medmayor itself always shows 0.
		if (actorXp <= TorvaBexSaveManager.current.GetActorXp("medmayor"))
		{
			displayedXp = 0;
		}
		characterDescription.text = LOC_DatabaseManager.instance.GetText(actor.description_loc) + " ";
		characterDescription.GetComponent<TorvaBexLocalizedText>().SetKey(actor.description_loc);
		if (characterPortrait != null)
		{
			portraitHolder.gameObject.SetActive(value: true);
			characterPortrait.sprite = actor.GetPreviewCharacterFace();
			insightGems.SetGemAmountForInsight(actor.actorID, hasMetActorMatters && GetHasMetActor(actor), displayedXp, TorvaBexSaveManager.current.GetActorLevel(actor.actorID));
			// For a met actor, or when met status is ignored, the portrait effect is synced once
			// here. For an unmet actor, Update keeps syncing it every frame.
			if (!hasMetActorMatters || GetHasMetActor(actor))
			{
				TorvaBexExEffect exEffect = portraitHolder.GetComponent<TorvaBexExEffect>();
				if (exEffect != null && exEffect.torvabexEffect != null)
				{
					MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
					exEffect.torvabexEffect.GetPropertyBlock(materialPropertyBlock);
					// Native texture pointers are compared so the block is rewritten only when the
					// portrait's texture differs from the one the effect holds. The new texture is
					// written with offset 0 and scale 5, and every portrait composite gets the
					// sprite.
					long currentTexturePtr = materialPropertyBlock.GetTexture("_SpriteSheetA").GetNativeTexturePtr().ToInt64();
					if (characterPortrait.sprite.texture.GetNativeTexturePtr().ToInt64() != currentTexturePtr)
					{
						materialPropertyBlock.SetTextureOffset("_SpriteSheetA", new Vector2(0f, 0f));
						materialPropertyBlock.SetTextureScale("_SpriteSheetA", new Vector2(5f, 5f));
						materialPropertyBlock.SetTexture("_SpriteSheetA", characterPortrait.sprite.texture);
						foreach (TorvaBexPortraitComposite portraitComposite in portraitHolder.GetComponentsInChildren<TorvaBexPortraitComposite>())
						{
							portraitComposite.SetActorSprite(characterPortrait.sprite);
						}
					}
				}
				else
				{
					Debug.LogError("TORVABEX_EXEFFECT IS NULL");
				}
				_updateCharacterPortraitEveryFrame = false;
			}
			else
			{
				_updateCharacterPortraitEveryFrame = true;
			}
		}
		if (characterPortraitUnmet != null)
		{
			characterPortraitUnmet.sprite = actor.GetPreviewCharacterFace();
			characterPortraitUnmet.color = unmetActorColor;
			// The tinted unmet silhouette shows only when met status matters and the actor has no
			// XP.
			characterPortraitUnmet.gameObject.SetActive(hasMetActorMatters && !GetHasMetActor(actor));
		}
		characterName_localized.actorRenderer = actor.GetPreviewCharacterFaceRenderer();
		if (rewardDisplay != null)
		{
			rewardDisplay.gameObject.SetActive(value: true);
			rewardDisplay._currentActor = actor;
			rewardDisplay.SetupTimeline(actorLevel, actorXp);
		}
		Color backgroundColor = actor.backgroundColor;
		// The card background is the actor colour raised by a fixed amount per channel, so (0.50,
		// 0.20, 0.30) becomes about (0.61, 0.31, 0.41). The slasher keeps the plain colour.
		backgroundColor.r += 0.10980392f;
		backgroundColor.g += 0.10980392f;
		backgroundColor.b += 0.10980392f;
		if (characterBG != null)
		{
			characterBG.color = backgroundColor;
		}
		if (BGSlasher != null)
		{
			BGSlasher.color = actor.backgroundColor;
		}
		// Viewing an actor here marks it as met in the save. The level widgets are then drawn from
		// _initXpAmount.
		TorvaBexSaveManager.current.SetActorMet(actor.actorID, newState: true);
		SetupLevelDisplay(_initXpAmount, actor);
	}

	/// <summary>
	/// Playable actors sit at x 215 and all other actors at x 350, in the holder's local space.
	/// </summary>
	public void SetPortraitOffset(ActorData actor)
	{
		if (actor.isPlayableActor)
		{
			portraitHolder.transform.localPosition = new Vector3(215f, 0f);
		}
		else
		{
			portraitHolder.transform.localPosition = new Vector3(350f, 0f);
		}
	}

	/// <summary>
	/// Runs the same texture check as SetActor every frame while the flag is on. Here only the
	/// first portrait composite is updated, and the effect components must exist.
	/// </summary>
	public void Update()
	{
		if (_updateCharacterPortraitEveryFrame)
		{
			MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
			portraitHolder.GetComponent<TorvaBexExEffect>().torvabexEffect.GetPropertyBlock(materialPropertyBlock);
			long currentTexturePtr = materialPropertyBlock.GetTexture("_SpriteSheetA").GetNativeTexturePtr().ToInt64();
			if (characterPortrait.sprite.texture.GetNativeTexturePtr().ToInt64() != currentTexturePtr)
			{
				materialPropertyBlock.SetTextureOffset("_SpriteSheetA", new Vector2(0f, 0f));
				materialPropertyBlock.SetTextureScale("_SpriteSheetA", new Vector2(5f, 5f));
				materialPropertyBlock.SetTexture("_SpriteSheetA", characterPortrait.sprite.texture);
				portraitHolder.GetComponentInChildren<TorvaBexPortraitComposite>().SetActorSprite(characterPortrait.sprite);
			}
		}
	}

	/// <summary>
	/// Only activates the screen, then finishes at once.
	/// </summary>
	public IEnumerator ShowCharacterIntroduction(string characterID)
	{
		gameObject.SetActive(value: true);
		yield break;
	}

	/// <summary>
	/// Records the actor ID and its met state as console flags. It then draws the gift count, the
	/// gems with their states forced off, the bar at currentXp, and the pause menu status with the
	/// same capped XP that SetActor uses.
	/// </summary>
	public void SetupLevelDisplay(int currentXp, ActorData actorData)
	{
		_initXpAmount = currentXp;
		int actorXp = TorvaBexSaveManager.current.GetActorXp(actorData.actorID);
		bool hasMetActorMatters = GetHasMetActor(actorData);
		TorvaBexFungusEngine.current.consoleCommands.SetFlag("MenuCharacterStatus.actorID", actorData.actorID);
		TorvaBexFungusEngine.current.consoleCommands.SetFlag("MenuCharacterStatus.hasMetActorMatters", hasMetActorMatters.ToString());
		int displayedXp = actorXp;
		if (actorXp <= TorvaBexSaveManager.current.GetActorXp("medmayor"))
		{
			displayedXp = 0;
		}
		giftCounter.SetGiftCount(actorData.actorID);
		insightGems.SetGemAmountForInsight(actorData.actorID, hasMetActorMatters, displayedXp, TorvaBexSaveManager.current.GetActorLevel(actorData.actorID));
		insightGems.ForceGemStatesOff();
		insightBar.RenderAmount(currentXp);
		FindAnyObjectByType<StatusPauseCanvasMenu>().UpdateRelationshipStatus(actorData, displayedXp, TorvaBexSaveManager.current.GetActorLevel(actorData.actorID));
	}

	// Fills the XP bar from the XP the screen opened with up to the current actor's XP.
	public IEnumerator UpdateRelationshipMeterCoroutine()
	{
		yield return new WaitForSecondsRealtime(DELAY_XP_BAR);
		if (_currentActor == null)
		{
			yield break;
		}
		int targetXp = TorvaBexSaveManager.current.GetActorXp(_currentActor.actorID);
		for (float t = 0f; t < DELAY_XP_BAR_FILL; t += TorvaBexTime.deltaTimeClamped)
		{
			// With 20 starting XP and 60 target XP, halfway through the 0.75 s fill (t = 0.375)
			// the bar shows 40. The final SetupLevelDisplay lands exactly on the target.
			insightBar.RenderAmount(Mathf.RoundToInt(Mathf.Lerp(_initXpAmount, targetXp, t / DELAY_XP_BAR_FILL)));
			yield return null;
		}
		SetupLevelDisplay(targetXp, _currentActor);
	}

	public void OnHideCharacterRelationship()
	{
		StartCoroutine(SetRelationshipVisible(visible: false, animate: true, ScreenMode.Relationship));
	}

	/// <summary>
	/// Redraws with the stored starting XP, so a running meter animation is not moved forward.
	/// </summary>
	public void RefreshLevelDisplay(string actorID)
	{
		SetupLevelDisplay(_initXpAmount, GameActorRegistry.GetActorData(actorID));
	}

	public void SetActorRevealAmount(float t)
	{
	}

	public bool Visible
	{
		get
		{
			return _isVisible;
		}
	}

	/// <summary>
	/// Showing activates the screen at once and plays enter if animated. Hiding plays exit and,
	/// when animated, waits 0.5 s of real time before deactivating.
	/// </summary>
	public IEnumerator SetRelationshipVisible(bool visible, bool animate, MenuCharacterRelationship.ScreenMode mode, bool isLevelUp = false, bool isFromSidequest = false)
	{
		_isVisible = visible;
		if (screenAnimator != null)
		{
			screenAnimator.gameObject.SetActive(value: true);
			if (animate)
			{
				screenAnimator.Play(visible ? "enter" : "exit");
			}
		}
		if (visible)
		{
			base.gameObject.SetActive(value: true);
			yield break;
		}
		if (animate)
		{
			yield return new WaitForSecondsRealtime(0.5f);
		}
		// Stays on when shown again during the exit (SetActor hides and shows the screen at once).
		base.gameObject.SetActive(value: _isVisible);
	}

	/// <summary>
	/// Both prompts' grandparent objects are switched on whatever the device is; only the texts
	/// differ.
	/// </summary>
	public void UpdateButtonsPrompt()
	{
		_nextTabButtonPromptText.transform.parent.parent.gameObject.SetActive(value: true);
		_previousTabButtonPromptText.transform.parent.parent.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// The first switch replaces some actor IDs with another actor's ID, and the second picks a
	/// screen from the result. junior opens the item viewer, allie opens the quest board on allie,
	/// and any other ID opens the general quest board. For the quest board, this screen's Canvas is
	/// given as the parent reference.
	/// </summary>
	public void OnPressButtonSidequest()
	{
		string sidequestActorID = _currentActor.actorID;
		switch (sidequestActorID)
		{
			case "medmayor":
				sidequestActorID = "am5001";
				break;
			case "am4451":
				sidequestActorID = "cm4453";
				break;
			case "werewolf":
				sidequestActorID = "bm5001";
				break;
			case "cm3308":
				sidequestActorID = "bm3306";
				break;
			case "cm3501":
				sidequestActorID = "bm3751";
				break;
			case "bm3650":
				sidequestActorID = "cm3654";
				break;
			case "bm3652":
				sidequestActorID = "bm3653";
				break;
		}
		switch (sidequestActorID)
		{
			case "junior":
				FindAnyObjectByType<MenuItemViewer>().ViewMenu(fromCharRelationship: true);
				break;
			case "allie":
				FindAnyObjectByType<MenuScreenQuestBoard>().ShowScreen(goToAllie: true);
				FindAnyObjectByType<MenuScreenQuestBoard>()._refToParentCanvas = GetComponent<Canvas>();
				break;
			default:
				FindAnyObjectByType<MenuScreenQuestBoard>().ShowScreen(goToAllie: false);
				FindAnyObjectByType<MenuScreenQuestBoard>()._refToParentCanvas = GetComponent<Canvas>();
				break;
		}
	}

	/// <summary>
	/// Opens the conversation screen in relationship mode, with the relationship overview on and
	/// the area overview off.
	/// </summary>
	public void OnPressButtonConversations()
	{
		FindAnyObjectByType<MenuScreenConversation2>().ShowScreen();
		FindAnyObjectByType<MenuScreenConversation2>()._refToParentCanvas = GetComponent<Canvas>();
		FindAnyObjectByType<MenuScreenConversation2>().overviewRel.SetActive(value: true);
		FindAnyObjectByType<MenuScreenConversation2>().overviewArea.SetActive(value: false);
	}

	/// <summary>
	/// Opens memories for the current actor alone and tints the background with the actor's colour.
	/// </summary>
	public void OnPressButtonMemories()
	{
		FindAnyObjectByType<MenuScreenMemories>().ShowScreen(mapMemoriesMode: false);
		FindAnyObjectByType<MenuScreenMemories>().overviewSingleActor.SetActor(_currentActor);
		FindAnyObjectByType<MenuScreenMemories>().overviewSingleActor.gameObject.SetActive(value: true);
		ActorData currentActor = _currentActor;
		FindObjectOfType<MenuScreenMemories>().SetCharBackgroundColor(currentActor.backgroundColor);
	}
}
