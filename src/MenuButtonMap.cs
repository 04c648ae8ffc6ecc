/*
 * Drives one location button on the travel map. It shows the location's name and icon, builds the
 * text lines of an info panel that appears while the button is selected, and lays out hub actor
 * displays for the actors the save places in that area. A screen calls Setup to attach the
 * location and lock state, and Localize then builds the panel lines from that lock state, so the
 * lock needs to be set first. Pressing the button writes the area and spawn point to the current
 * save, resets audio, raises onSubmitPressed and asks the travel map to show the area.
 */
using System;
using System.Collections.Generic;
using eToile;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClockStone;
using UnityEngine.Events;

public class MenuButtonMap : MenuButtonLockable, TorvaBexLocalizedTextObject_Interface, ISelectHandler, IEventSystemHandler, IDeselectHandler
{
	public TextMeshProUGUI text;

	public LocationData locationData;

	public CanvasGroup infoPanel;

	public TextMeshProUGUI infoPanelText;

	public TorvaBexLocalizedText localizedText;

	/// <summary>
	/// Font slot passed to ChangeFontIndex. ChangeFont forces it to 1 for sans menu fonts and
	/// otherwise keeps the serialized value.
	/// </summary>
	public int m_fontIndex;

	public const string INFO_PANEL_BULLET = "... ";

	public Image actorSprite;

	public UnityEvent<GameObject> onSubmitPressed;

	public MenuActorDisplay actorDisplayTemplate;

	/// <summary>
	/// SetupActorDisplays adds one entry for each display it creates, and nothing here clears the
	/// list.
	/// </summary>
	public List<MenuActorDisplay> _actorDisplays;

	/// <summary>
	/// Activated only when at least one hub actor display exists.
	/// </summary>
	public GameObject showWhenHubActorsPresent;

	public ActorData _currentActor;

	// One line of the location's info panel: whether it is shown, its localization key, and the
	// file whose presence marks it as locked.
	[Serializable]
	public class InfoKey
	{
		public bool inUse;
		public string key = "";
		public string LOCKED_FILENAME;
	}

	public InfoKey draw_summaryKey = new InfoKey();
	public InfoKey draw_objective1Key = new InfoKey();
	public InfoKey draw_objective2Key = new InfoKey();
	public InfoKey draw_objective3Key = new InfoKey();
	public InfoKey draw_objective4Key = new InfoKey();

	public bool isUnread;

	/// <summary>
	/// Icons are looked up by locationData.mapIconIndex, so that index must be inside Items for
	/// OnSelect and UpdateActorSprite.
	/// </summary>
	public TorvaBexIndexDatabase<Sprite> _mapIcons = new TorvaBexIndexDatabase<Sprite>();

	// The map level this button travels to, and its state on the map.
	public LevelDataHolder LevelDataHolder = new LevelDataHolder();
	public bool IsLegendBlockVisible;
	public bool _isPreviousLocation;
	public bool _isCurrentLocation;
	public bool _isOnRoute;
	public bool _isDestination;
	public MenuScreenMap _screen;

	// The map around this location: itself, linking the map buttons one navigation step away,
	// ahead (right/down) and back (left/up), by location name.
	public MenuButtonMap Map => this;
	public Dictionary<string, MenuButtonMap> GetNextLocationNavLinks => NavLinks(true);
	public Dictionary<string, MenuButtonMap> GetPreviousLocationNavLinks => NavLinks(false);

	/// <summary>
	/// Reads the Button's navigation targets and keeps only those that carry a MenuButtonMap. Each
	/// is keyed by its location name, or by its GameObject name when it has no location data.
	/// Targets are visited right then down, or left then up, so when two share a key the later one
	/// wins. Without a Button the result is an empty dictionary.
	/// </summary>
	private Dictionary<string, MenuButtonMap> NavLinks(bool next)
	{
		Dictionary<string, MenuButtonMap> links = new Dictionary<string, MenuButtonMap>();
		Button button = GetComponent<Button>();
		if (button == null)
			return links;
		Navigation nav = button.navigation;
		foreach (Selectable s in next ? new[] { nav.selectOnRight, nav.selectOnDown } : new[] { nav.selectOnLeft, nav.selectOnUp })
		{
			MenuButtonMap map = s != null ? s.GetComponent<MenuButtonMap>() : null;
			if (map != null)
				links[map.locationData != null ? map.locationData.locationName : map.name] = map;
		}
		return links;
	}

	/// <summary>
	/// The lock is applied even when location is null, and in that case the previously set location
	/// stays.
	/// </summary>
	public void Setup(MenuScreenMap screen, LocationData location, bool interactable)
	{
		_screen = screen;
		if (location != null)
			SetLocation(location);
		SetLocked(!interactable);
	}

	// Greys the button's picture while it is locked.
	public void _UpdateImageColor()
	{
		if (actorSprite != null)
			actorSprite.color = _locked ? Color.gray : Color.white;
	}

	public void Localize()
	{
		if (localizedText == null)
		{
			DynamicLocText dynamicLocText = base.transform.GetComponent<DynamicLocText>();
			if (dynamicLocText != null)
			{
				dynamicLocText.Localize();
			}
		}
		else
		{
			localizedText.Localize();
			// Under sans menu fonts the key is read before ChangeFont and set again after it, so
			// the same key is in force once the font index changes.
			if (LOC_DatabaseManager.instance.GetFontTypeForMenus(LOC_DatabaseManager.instance.GetDBID()) == TorvaBexFontType.FontCategory.SANS)
			{
				string key = localizedText.localizationKey;
				ChangeFont();
				localizedText.SetKey(key);
			}
			else
			{
				ChangeFont();
			}
		}
		if (infoPanel != null)
		{
			// The panel's first TextMeshPro child is the template for every line. It is emptied so
			// that only the clones carry text.
			infoPanelText = infoPanel.GetComponentInChildren<TextMeshProUGUI>();
			infoPanelText.text = "";
			if (draw_summaryKey.inUse)
			{
				// The summary clone is parented under the template and then becomes infoPanelText.
				// The objective clones below are therefore copied from it and placed beside it
				// under the original template. Each call makes new clones, and nothing here
				// removes earlier ones.
				TextMeshProUGUI summaryText = Instantiate(infoPanelText.gameObject).GetComponent<TextMeshProUGUI>();
				summaryText.transform.SetParent(infoPanelText.transform);
				summaryText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				// A line uses the key LOCKED instead of its own key when it names a locked file
				// and the button is locked. If LOCKED_FILENAME is null, the real key is shown even
				// while locked.
				summaryText.gameObject.AddComponent<TorvaBexLocalizedText>().SetKey(draw_summaryKey.LOCKED_FILENAME != null && _locked ? "LOCKED" : draw_summaryKey.key);
				infoPanelText = summaryText;
			}
			if (draw_objective1Key.inUse)
			{
				TextMeshProUGUI objectiveText = Instantiate(infoPanelText.gameObject).GetComponent<TextMeshProUGUI>();
				objectiveText.transform.SetParent(infoPanelText.transform.parent);
				objectiveText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				// Objective lines put the bullet before the key, so key OBJ_A becomes "... OBJ_A".
				// They rely on the copied text already carrying a TorvaBexLocalizedText component.
				objectiveText.GetComponent<TorvaBexLocalizedText>().SetKey("... " + (draw_objective1Key.LOCKED_FILENAME != null && _locked ? "LOCKED" : draw_objective1Key.key));
			}
			if (draw_objective2Key.inUse)
			{
				TextMeshProUGUI objectiveText = Instantiate(infoPanelText.gameObject).GetComponent<TextMeshProUGUI>();
				objectiveText.transform.SetParent(infoPanelText.transform.parent);
				objectiveText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				objectiveText.GetComponent<TorvaBexLocalizedText>().SetKey("... " + (draw_objective2Key.LOCKED_FILENAME != null && _locked ? "LOCKED" : draw_objective2Key.key));
			}
			if (draw_objective3Key.inUse)
			{
				TextMeshProUGUI objectiveText = Instantiate(infoPanelText.gameObject).GetComponent<TextMeshProUGUI>();
				objectiveText.transform.SetParent(infoPanelText.transform.parent);
				objectiveText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				objectiveText.GetComponent<TorvaBexLocalizedText>().SetKey("... " + (draw_objective3Key.LOCKED_FILENAME != null && _locked ? "LOCKED" : draw_objective3Key.key));
			}
			if (draw_objective4Key.inUse)
			{
				TextMeshProUGUI objectiveText = Instantiate(infoPanelText.gameObject).GetComponent<TextMeshProUGUI>();
				objectiveText.transform.SetParent(infoPanelText.transform.parent);
				objectiveText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				objectiveText.GetComponent<TorvaBexLocalizedText>().SetKey("... " + (draw_objective4Key.LOCKED_FILENAME != null && _locked ? "LOCKED" : draw_objective4Key.key));
			}
		}
	}

	public void SetKey(string key)
	{
	}

	/// <summary>
	/// Reads the menu font category of the current language database. Sans forces index 1, and any
	/// other category passes m_fontIndex unchanged. localizedText must be assigned.
	/// </summary>
	public void ChangeFont()
	{
		if (LOC_DatabaseManager.instance.GetFontTypeForMenus(LOC_DatabaseManager.instance.GetDBID()) == TorvaBexFontType.FontCategory.SANS)
		{
			m_fontIndex = 1;
		}
		TorvaBexFontType.FontCategory fontTypeForMenus = LOC_DatabaseManager.instance.GetFontTypeForMenus(LOC_DatabaseManager.instance.GetDBID());
		localizedText.ChangeFontIndex(m_fontIndex, fontTypeForMenus);
	}

	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Writes the raw location name, then sets the localization key for that name. A null ld clears
	/// locationData and leaves the text as it was.
	/// </summary>
	public void SetLocation(LocationData ld)
	{
		locationData = ld;
		if (locationData != null)
		{
			text.text = ld.locationName;
			text.GetComponent<TorvaBexLocalizedText>().SetKey(ld.name_loc_key);
		}
	}

	/// <summary>
	/// Requires locationData. A non-empty spawn point from the location always replaces the saved
	/// one. When the location's spawn point is empty, that empty value is written only if the saved
	/// one is already empty. The save is updated before onSubmitPressed listeners run and before
	/// ShowLevel is called.
	/// </summary>
	public void OnPressButton()
	{
		TorvaBexSaveManager.current.SetLocation(locationData.areaName);
		if (locationData.spawnPoint.Length != 0)
		{
			TorvaBexSaveManager.current.SetSpawnPoint(locationData.spawnPoint);
		}
		else if (TorvaBexSaveManager.current.GetSpawnPoint() == "")
		{
			TorvaBexSaveManager.current.SetSpawnPoint(locationData.spawnPoint);
		}
		FindAnyObjectByType<GlobalGameManager>().ResetAudio();
		UnityEvent<GameObject> submitEvent = onSubmitPressed;
		if (submitEvent != null)
		{
			submitEvent.Invoke(base.gameObject);
		}
		MenuScreenTravelMap.instance.ShowLevel(locationData.areaName);
	}

	/// <summary>
	/// Reports this button's isUnread flag to the travel map as a plain marker, neither insight nor
	/// bookmark.
	/// </summary>
	public override void _CheckNewContent()
	{
		MenuScreenTravelMap.instance.SetUnread(useInsightIcon: false, isBookmark: false, isUnread);
	}

	public void SetupActorDisplays()
	{
		if (actorDisplayTemplate == null)
		{
			return;
		}
		List<HubAction> hubActions = new List<HubAction>();
		// Each actor the registry places in this area adds at most its first hub action for this
		// area. CheckHubExtraData runs before _extraHubData is read.
		foreach (GameActor actor in GameActorRegistry.GetListOfActorsForArea(locationData.areaName, TorvaBexSaveManager.current.gameData))
		{
			actor.actorData.CheckHubExtraData(TorvaBexSaveManager.current.gameData);
			HubAction hubAction = actor.actorData._extraHubData.hubActions.Find((HubAction x) => x._area == locationData.areaName);
			if (hubAction != null)
			{
				hubActions.Add(hubAction);
			}
		}
		List<HubActorData> hubActorData = GetHubActorData(hubActions);
		foreach (HubActorData actorEntry in hubActorData)
		{
			// Clones go under the template's parent and are shown but not interactive. An alpha of
			// 0 leaves a display in place but fully transparent.
			MenuActorDisplay menuActorDisplay = UnityEngine.Object.Instantiate(actorDisplayTemplate);
			menuActorDisplay.transform.SetParent(actorDisplayTemplate.transform.parent);
			menuActorDisplay.SetActor(actorEntry.actor);
			menuActorDisplay.gameObject.SetActive(value: true);
			_actorDisplays.Add(menuActorDisplay);
			menuActorDisplay.SetGlow(hasGlow: false);
			CanvasGroup canvasGroup = menuActorDisplay.GetComponent<CanvasGroup>();
			canvasGroup.alpha = actorEntry.alpha;
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
		}
		if (showWhenHubActorsPresent != null)
		{
			// _actorDisplays is not cleared here, so the count also includes displays made by
			// earlier calls.
			showWhenHubActorsPresent.SetActive(_actorDisplays.Count > 0);
		}
	}

	/// <summary>
	/// Builds one entry per hub action, in the same order, at full alpha. An action whose condition
	/// from CheckAnyCondition has an invisibility variable gets alpha 0 instead.
	/// </summary>
	public override List<HubActorData> GetHubActorData(List<HubAction> hubActions)
	{
		List<HubActorData> result = new List<HubActorData>();
		foreach (HubAction hubAction in hubActions)
		{
			ActorData actorData = GameActorRegistry.GetActorData(hubAction._actor);
			HubActorData hubActorData = new HubActorData();
			hubActorData.actor = actorData;
			hubActorData.alpha = 1f;
			HubActionCondition hubActionCondition = hubAction.CheckAnyCondition();
			if (hubActionCondition != null && hubActionCondition._invisibilityVar != null)
			{
				hubActorData.alpha = 0f;
			}
			result.Add(hubActorData);
		}
		return result;
	}

	public override void OnPointerEnter(PointerEventData pointerEventData)
	{
		base.OnPointerEnter(pointerEventData);
		TorvaBexEventMgr.instance.RaisePlayUISound("highlight");
	}

	/// <summary>
	/// Plays the highlight sound on leaving only if the graphics effector still reports
	/// highlighted. This is checked before the base call runs.
	/// </summary>
	public override void OnPointerExit(PointerEventData pointerEventData)
	{
		UIGraphicsAnimatorBridge animatorBridge = GetComponent<UIGraphicsAnimatorBridge>();
		if (animatorBridge != null && animatorBridge._effector != null && animatorBridge._effector.highlighted)
		{
			TorvaBexEventMgr.instance.RaisePlayUISound("highlight");
		}
		base.OnPointerExit(pointerEventData);
	}

	/// <summary>
	/// Shows the info panel and, when there is an icon image, swaps it to this location's map icon.
	/// locationData is required when both exist.
	/// </summary>
	public void OnSelect(BaseEventData eventData)
	{
		if (infoPanel != null)
		{
			infoPanel.gameObject.SetActive(value: true);
			infoPanel.alpha = 1f;
			if (actorSprite != null)
			{
				actorSprite.sprite = _mapIcons.Items[locationData.mapIconIndex];
			}
		}
	}

	public void OnDeselect(BaseEventData eventData)
	{
		if (infoPanel != null)
		{
			infoPanel.gameObject.SetActive(value: false);
			infoPanel.alpha = 0f;
		}
	}

	/// <summary>
	/// Puts an actor's name and face on the button. Expression-only actors use their preview face
	/// for the lowercased expression name, and other actors use the first sprite of their current
	/// sprite database. The image is resized to the sprite's texture rect, so a 128 by 160 rect
	/// gives a sizeDelta of (128, 160). When there is no usable sprite the image is left unchanged.
	/// </summary>
	public void SetActor(ActorData actor)
	{
		_currentActor = actor;
		text.text = actor.displayName;
		if (actor.overrideSpriteExpressionOnly)
		{
			Sprite previewCharacterFace = actor.GetPreviewCharacterFace(actor.spriteExpressionName.ToLower());
			if (previewCharacterFace != null)
			{
				actorSprite.sprite = previewCharacterFace;
				actorSprite.rectTransform.sizeDelta = new Vector2(previewCharacterFace.textureRect.width, previewCharacterFace.textureRect.height);
			}
		}
		else
		{
			TorvaBexIndexDatabase<Sprite> currentCharacterSpriteDatabase = actor.GetCurrentCharacterSpriteDatabase();
			if (currentCharacterSpriteDatabase.Count > 0 && currentCharacterSpriteDatabase.Items[0] != null)
			{
				actorSprite.sprite = currentCharacterSpriteDatabase.Items[0];
				actorSprite.rectTransform.sizeDelta = new Vector2(currentCharacterSpriteDatabase.Items[0].textureRect.width, currentCharacterSpriteDatabase.Items[0].textureRect.height);
			}
		}
	}

	/// <summary>
	/// Fills GUI.LevelDisplay with a title and an XP pair padded to four digits, placed after a
	/// 100-unit TextMeshPro space. For example, 42 XP against a maximum of 300 gives 0042/0300.
	/// Once the save state Evt.Bights1.Done is true, the title becomes the player actor's display
	/// name.
	/// </summary>
	public string GetRelationshipButtonInfoText(ActorData actor)
	{
		string titleText = LOC_DatabaseManager.instance.GetText(actor.title_key);
		if (TorvaBexSaveManager.current.GetStateBool("Evt.Bights1.Done"))
		{
			titleText = TorvaBexLocalizedStringManager.instance.GetPlayerActorDisplayName();
		}
		int actorXp = TorvaBexSaveManager.current.GetActorXp(actor.ID);
		return LOC_DatabaseManager.instance.GetText("GUI.LevelDisplay", titleText, "<space=100>" + String.Format("{0:0000}", actorXp) + "/" + String.Format("{0:0000}", actor.GetMaxXP(TorvaBexSaveManager.current.GetActorLevel(actor.ID))));
	}

	/// <summary>
	/// Does nothing before a location is set. Without an actor display template, the button shows
	/// the location icon and localized name. With a template, icon and text are blanked and the
	/// actor displays stand in for them.
	/// </summary>
	public void UpdateActorSprite()
	{
		if (locationData == null)
		{
			return;
		}
		if (actorDisplayTemplate == null)
		{
			if (actorSprite != null)
			{
				actorSprite.sprite = _mapIcons.Items[locationData.mapIconIndex];
			}
			if (text != null)
			{
				text.text = locationData.locationName;
				text.GetComponent<TorvaBexLocalizedText>().SetKey(locationData.name_loc_key);
				text.GetComponent<TorvaBexLocalizedText>().ChangeToLocalizedFont();
			}
		}
		else
		{
			if (actorSprite != null)
			{
				actorSprite.sprite = null;
			}
			if (text != null)
			{
				text.text = "";
			}
		}
	}

	/// <summary>
	/// Recolours every frame, so a change to the lock shows on the next frame without any other
	/// call.
	/// </summary>
	public void Update()
	{
		_UpdateImageColor();
	}
}
