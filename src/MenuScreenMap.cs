/*
 * Runs the map screen: LoadButtons sets up each map button, indexes it by its level's internal
 * name and marks the screen ready. Showing the map starts the blur transition with looping music
 * and ambience, and labels each button with its level's display name, plus a missions line when
 * the level has missions. Hiding reverses the blur and fades the voice loops. Submitting a button
 * disables the map buttons, marks the navigation links around the old and new location as on
 * route, closes the book and fades to the chosen level.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;


public class MenuScreenMap : MenuScreen
{
	public PostProcessingAnimator PPAnim
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._ppAnim;
		}
	}

	public Dictionary<string, MenuButtonMap> MapButtonDict
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._mapButtonDict;
		}
	}

	/// <summary>
	/// A fresh dictionary is built on every call, and a button whose internal name repeats an
	/// earlier one replaces it. UpdateLocationData resets buttons only after _isReady is set here.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void LoadButtons()
	{
		this._mapButtonDict = new Dictionary<string, MenuButtonMap>();
		foreach (MenuButtonMap menuButtonMap in this._mapButtons)
		{
			menuButtonMap.Setup(this, null, true);
			this._mapButtonDict[menuButtonMap.LevelDataHolder.LevelInternalName] = menuButtonMap;
		}
		this._isReady = true;
	}

	/// <summary>
	/// Level ID 1 sets the lobby map flag and any other ID sets the office flag; nothing is saved
	/// without a selected button that carries a holder.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SaveSelectedLocation()
	{
		if (this._selectedButton)
		{
			MenuButtonHolder component = this._selectedButton.GetComponent<MenuButtonHolder>();
			if (component)
			{
				int levelID = component.LevelDataHolder.LevelID;
				if (levelID == 1)
				{
					Globals.Instance.Player.LobbyMap = true;
				}
				else
				{
					Globals.Instance.Player.OfficeMap = true;
				}
			}
		}
	}

	/// <summary>
	/// The running blur transition is stopped by name before a new one starts.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetVisible(bool animate)
	{
		this.PPAnim.StopCoroutine("TransitionBlur");
		this.PPAnim.StartCoroutine(this.PPAnim.TransitionBlur(true));
		// The ambience key is assigned on every show, replacing any value set in the inspector.
		this._mapAmbience = "amb_map";
		AudioManager.Main.PlayLoopingAudioHolder(this._mapMusic, 0f, 1f, default(Vector3), false, false, false);
		AudioManager.Main.PlayLoopingAudioHolder(this._mapAmbience, 0f, 1f, default(Vector3), false, false, false);
		foreach (MenuButtonMap menuButtonMap in this._mapButtons)
		{
			// Level data is looked up under "Level" plus the button's level ID, e.g. ID 3 gives
			// Level3; a button whose data is missing keeps its current text.
			LevelData levelData = Globals.GetData("Level" + menuButtonMap.LevelDataHolder.LevelID) as LevelData;
			if (levelData != null)
			{
				if (levelData.MissionDataSet.Length != 0)
				{
					// Levels with at least one mission get a second line taken from a localized
					// field.
					menuButtonMap.text.text = levelData.levelDisplayName + "\n" + Globals.Instance.AttemptToGetField("SIDE_MENU_MAP_MISSIONS", "Field_Value");
				}
				else
				{
					menuButtonMap.text.text = levelData.levelDisplayName;
				}
			}
		}
		// Every relationship button gets the restaurant name, or null text when that data is
		// absent.
		foreach (MenuButtonMap relationshipButton in this._relationshipButtons)
		{
			RestaurantData restaurantData = Globals.GetData("Restaurant") as RestaurantData;
			relationshipButton.text.text = ((restaurantData != null) ? restaurantData.restaurantName : null);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetInvisible(bool animate)
	{
		this.PPAnim.StopCoroutine("TransitionBlur");
		this.PPAnim.StartCoroutine(this.PPAnim.TransitionBlur(false));
		AudioManager.Main.FadeOutVoiceSoundLoops(0.5f);
	}

	/// <summary>
	/// Disables the submitted button and every map button, which blocks further presses, then marks
	/// route links, clears BookOpened, reverses the blur, fades voice loops and fades to the
	/// submitted level. The submitted object must carry a MenuButtonHolder, because its level data
	/// is used at the end.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonSubmit(GameObject button)
	{
		Button submittedButton = button.GetComponent<Button>();
		MenuButtonHolder submittedHolder = button.GetComponent<MenuButtonHolder>();
		if (submittedButton != null)
		{
			submittedButton.interactable = false;
		}
		foreach (MenuButtonMap menuButtonMap in this._mapButtons)
		{
			Button mapButton = menuButtonMap.GetComponent<Button>();
			if (mapButton != null)
			{
				mapButton.interactable = false;
			}
		}
		Dictionary<string, MenuButtonMap>.Enumerator enumerator;
		// Route marking needs a previously selected button with a holder: the next and previous
		// links of both that location and the submitted one are flagged.
		if (this._selectedButton != null)
		{
			MenuButtonHolder selectedHolder = this._selectedButton.GetComponent<MenuButtonHolder>();
			if (selectedHolder != null)
			{
				enumerator = selectedHolder.DisplayedLocation.Map.GetNextLocationNavLinks.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MenuButtonMap> navLink = enumerator.Current;
					navLink.Value._isOnRoute = true;
				}
				enumerator = submittedHolder.DisplayedLocation.Map.GetPreviousLocationNavLinks.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MenuButtonMap> navLink = enumerator.Current;
					navLink.Value._isOnRoute = true;
				}
				enumerator = selectedHolder.DisplayedLocation.Map.GetPreviousLocationNavLinks.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MenuButtonMap> navLink = enumerator.Current;
					navLink.Value._isOnRoute = true;
				}
				enumerator = submittedHolder.DisplayedLocation.Map.GetNextLocationNavLinks.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MenuButtonMap> navLink = enumerator.Current;
					navLink.Value._isOnRoute = true;
				}
			}
		}
		Globals.GetPlayerData().BookOpened = false;
		this.PPAnim.StopCoroutine("TransitionBlur");
		this.PPAnim.StartCoroutine(this.PPAnim.TransitionBlur(false));
		AudioManager.Main.FadeOutVoiceSoundLoops(0.5f);
		GlobalScripts.Main.FadeToMap(submittedHolder.LevelDataHolder, false);
	}

	/// <summary>
	/// Restores each indexed button's title text and clears its legend block and its previous,
	/// current, route and destination flags; the buttons are reached through the dictionary, so
	/// LoadButtons must have run first.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetButtons()
	{
		using (Dictionary<string, MenuButtonMap>.ValueCollection.Enumerator enumerator = this.MapButtonDict.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MenuButtonMap menuButtonMap = enumerator.Current;
				menuButtonMap.text.text = menuButtonMap.LevelDataHolder.TitleMap;
				menuButtonMap.IsLegendBlockVisible = false;
				menuButtonMap._isPreviousLocation = false;
				menuButtonMap._isCurrentLocation = false;
				menuButtonMap._isOnRoute = false;
				menuButtonMap._isDestination = false;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MenuScreenMap()
	{
	}

	public MenuButtonMap[] _relationshipButtons;

	public MenuButtonMap[] _mapButtons;

	public string _mapMusic;

	public string _mapAmbience;

	public PostProcessingAnimator _ppAnim;

	public const bool _useRelationshipButtons = false;

	/// <summary>
	/// Filled by LoadButtons and null before that.
	/// </summary>
	public Dictionary<string, MenuButtonMap> _mapButtonDict;

	public MapLocation[] _mapLocations;

	// The map button selected last.
	public GameObject _selectedButton;

	// Set once the map's buttons have been loaded.
	public bool _isReady;

	// Shows the map's locations afresh (after the player entered or left one).
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLocationData()
	{
		if (this._isReady)
		{
			this.ResetButtons();
		}
	}
}
