/*
 * Shows one location as a hub screen: a name, a background graphic and music through the
 * background manager, a scrollable list of action buttons cloned from big or small templates, and
 * a trophy display. SetLocation and SetLocationContent rebuild the buttons from the location's
 * universal actions followed by its own actions, and remember the location in _currentLocation.
 * RefreshLocation, UpdateLocationData and the visibility handlers reuse that location.
 * Conversation start and end toggle an overlay, input on the content group and the trophy display.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class MenuScreenLocation : MenuScreen
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Lobby and office data are fetched by key once, and the templates are hidden so that only
		// their clones appear.
		this._locationDataLobby = (LocationData)Globals.GetData("Location_Lobby");
		this._locationDataOffice = (LocationData)Globals.GetData("Location_Office");
		this._menuButtonActionTemplateBig.gameObject.SetActive(false);
		this._menuButtonActionTemplateSmall.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clones the big or small template according to the action's IsBig flag, activates the clone
	/// and hands it the action and this screen; adding it to _menuButtons is left to the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public MenuButtonHolder CreateActionButton(HubAction hubAction)
	{
		MenuButtonHolder menuButtonHolder;
		if (hubAction.IsBig)
		{
			menuButtonHolder = UnityEngine.Object.Instantiate<MenuButtonHolder>(this._menuButtonActionTemplateBig);
		}
		else
		{
			menuButtonHolder = UnityEngine.Object.Instantiate<MenuButtonHolder>(this._menuButtonActionTemplateSmall);
		}
		menuButtonHolder.gameObject.SetActive(true);
		menuButtonHolder.Setup(hubAction, this);
		return menuButtonHolder;
	}

	/// <summary>
	/// Repeating actions come first and current actions after them, which fixes the button order;
	/// lock states are refreshed and the scrollbar is reset only once all buttons exist. Existing
	/// buttons are kept, so callers clear them first with ResetButtons.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddContent(HubAction[] repeatingActions, HubAction[] currentActions)
	{
		for (int i = 0; i < repeatingActions.Length; i++)
		{
			MenuButtonHolder repeatingActionButton = this.CreateActionButton(repeatingActions[i]);
			this._menuButtons.Add(repeatingActionButton);
		}
		for (int j = 0; j < currentActions.Length; j++)
		{
			MenuButtonHolder currentActionButton = this.CreateActionButton(currentActions[j]);
			this._menuButtons.Add(currentActionButton);
		}
		this.RefreshButtonStates();
		this.InitScrollNavigation();
	}

	/// <summary>
	/// With data, sets the name text and localization key if those components exist, applies the
	/// graphic, the music volume with no delay and muted ambience, then rebuilds the buttons and
	/// refreshes the trophies. With null, only the trophy display is reset through its Start, which
	/// hides every sprite.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLocationContent(LocationData data, bool interactable)
	{
		if (data != null)
		{
			TMP_Text textLocation = this._textLocation;
			if (textLocation != null)
			{
				textLocation.text = data.locationName;
			}
			TorvaBexLocalizedText localizedTextLocation = this.localizedTextLocation;
			if (localizedTextLocation != null)
			{
				localizedTextLocation.localizationKey = data.locationName;
			}
			this._bgManager.SetGraphic(data.BGGraphic, false, false);
			this._bgManager.SetMusic(data.MusicVol, 0f, false, false);
			this._bgManager.SetAmbience(0f, 0f, false, false);
			// When no location was shown before, the background manager is stepped with fixed time
			// steps in a loop until it stops playing, so its transition finishes within this call.
			if (this._currentLocation == null)
			{
				while (this._bgManager.IsPlaying)
				{
					this._bgManager.DoUpdate(Time.fixedDeltaTime);
				}
			}
			this.ResetButtons();
			// The new location is stored after the old buttons are destroyed and before the new
			// ones are built from it.
			this._currentLocation = data;
			this.AddContent(data.GetUniversalActions(), data.GetActions());
			this._trophyDisplay.RefreshTrophies();
		}
		else
		{
			this._trophyDisplay.Start();
		}
	}

	/// <summary>
	/// Changes only the graphic, music and ambience, leaving text, buttons and trophies as they
	/// are; null data does nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLocationAesthetics(LocationData data, float musicDelay = 0f, bool playMusic = true)
	{
		if (data != null)
		{
			this._bgManager.SetGraphic(data.BGGraphic, false, false);
			this._bgManager.SetMusic(data.MusicVol, musicDelay, false, playMusic);
			this._bgManager.SetAmbience(0f, 0f, false, false);
		}
	}

	/// <summary>
	/// Destroys each button's object if it still exists, since Unity's boolean check skips
	/// destroyed ones, and then empties the list.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ResetButtons()
	{
		foreach (MenuButtonHolder menuButtonHolder in this._menuButtons)
		{
			if (menuButtonHolder)
			{
				UnityEngine.Object.Destroy(menuButtonHolder.gameObject);
			}
		}
		this._menuButtons.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshButtonStates()
	{
		if (this._menuButtons != null)
		{
			foreach (MenuButtonHolder menuButtonHolder in this._menuButtons)
			{
				menuButtonHolder.RefreshLockStates();
			}
		}
	}

	/// <summary>
	/// Works like SetLocationContent, except that the music honours musicDelay and playMusic and
	/// the background manager is not stepped to completion.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLocation(LocationData data, bool interactable, float musicDelay = 0f, bool playMusic = true)
	{
		if (data != null)
		{
			TMP_Text textLocation = this._textLocation;
			if (textLocation != null)
			{
				textLocation.text = data.locationName;
			}
			TorvaBexLocalizedText localizedTextLocation = this.localizedTextLocation;
			if (localizedTextLocation != null)
			{
				localizedTextLocation.localizationKey = data.locationName;
			}
			this._bgManager.SetGraphic(data.BGGraphic, false, false);
			this._bgManager.SetMusic(data.MusicVol, musicDelay, false, playMusic);
			this._bgManager.SetAmbience(0f, 0f, false, false);
			this.ResetButtons();
			this._currentLocation = data;
			this.AddContent(data.GetUniversalActions(), data.GetActions());
			this._trophyDisplay.RefreshTrophies();
		}
		else
		{
			this._trophyDisplay.Start();
		}
	}

	/// <summary>
	/// Rebuilds the buttons and trophies from _currentLocation, which must be non-null;
	/// UpdateLocationData checks this before calling.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshLocation(bool interactable)
	{
		this.ResetButtons();
		this.AddContent(this._currentLocation.GetUniversalActions(), this._currentLocation.GetActions());
		this._trophyDisplay.RefreshTrophies();
	}

	/// <summary>
	/// Content for the remembered location, if there is one, is rebuilt before the fade starts.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetVisible(bool animate)
	{
		if (this._currentLocation != null)
		{
			this.SetLocationContent(this._currentLocation, true);
		}
		this._fader.alpha = 0f;
		this.Fade(true);
	}

	/// <summary>
	/// Passing null only resets the trophies; the buttons and _currentLocation stay, so showing the
	/// screen again rebuilds the same location.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetInvisible(bool animate)
	{
		if (this._currentLocation != null)
		{
			this.SetLocationContent(null, false);
		}
		this.Fade(false);
	}

	/// <summary>
	/// Overlay and content group are optional; the trophy display is hidden until OnConversationEnd
	/// reverses all three changes.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnConversationStart()
	{
		if (this._conversationOverlay != null)
		{
			this._conversationOverlay.alpha = 1f;
		}
		if (this._contentGroup != null)
		{
			this._contentGroup.interactable = false;
		}
		this._trophyDisplay.SetTrophyDisplayVisible(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnConversationEnd()
	{
		if (this._conversationOverlay != null)
		{
			this._conversationOverlay.alpha = 0f;
		}
		if (this._contentGroup != null)
		{
			this._contentGroup.interactable = true;
		}
		this._trophyDisplay.SetTrophyDisplayVisible(true);
	}

	/// <summary>
	/// Restarts FadeRoutine by name so that only one fade runs at a time; on an inactive object
	/// nothing starts and the alpha stays as it is.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Fade(bool isFadeIn)
	{
		if (base.gameObject.activeInHierarchy)
		{
			base.StopCoroutine("FadeRoutine");
			base.StartCoroutine("FadeRoutine", isFadeIn);
		}
	}

	/// <summary>
	/// Lerps the fader from its current alpha to 0 for a fade-in or to 1 for a fade-out over
	/// FADE_TIME of unscaled time, so it ignores the time scale; e.g. 0.1 s into a 0.2 s fade from
	/// 1 the alpha is 0.5. The last assignment snaps to the exact target.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator FadeRoutine(bool isFadeIn)
	{
		float fadeTime = MenuScreenLocation.FADE_TIME;
		float startAlpha = this._fader.alpha;
		float targetAlpha = (isFadeIn ? 0f : 1f);
		float elapsed = 0f;
		while (elapsed < fadeTime)
		{
			elapsed += Time.unscaledDeltaTime;
			this._fader.alpha = Mathf.Lerp(startAlpha, targetAlpha, elapsed / fadeTime);
			yield return null;
		}
		this._fader.alpha = targetAlpha;
		yield break;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StopFade()
	{
		base.StopCoroutine("FadeRoutine");
	}

	/// <summary>
	/// The global conversation coroutine runs on this component in left display mode, so disabling
	/// this object would stop it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StartConversation(string id, Action onCompleteCallback)
	{
		base.StopCoroutine("StartConversationRoutine");
		base.StartCoroutine(GlobalScripts.Main.StartConversation(id, onCompleteCallback, true, false, ConversationController.DisplayMode.Left));
	}

	/// <summary>
	/// Does nothing while another UI controller holds exclusive control; otherwise switches the
	/// main menu to the store state.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPressBuyWeapons()
	{
		if (Globals.Instance.HasExclusiveUIController)
		{
			return;
		}
		MainMenu.Instance().SetState(MainMenu.State.Store);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitScrollNavigation()
	{
		this._scrollbar.value = 0f;
	}

	/// <summary>
	/// Location whose content is shown; it stays null until SetLocation or SetLocationContent is
	/// called with data.
	/// </summary>
	public LocationData _currentLocation;

	public TextMeshProUGUI _textLocation;

	public TorvaBexLocalizedText localizedTextLocation;

	public Image _imageBackground;

	public LocationBGManager _bgManager;

	public MenuButtonHolder _menuButtonActionTemplateBig;

	public MenuButtonHolder _menuButtonActionTemplateSmall;

	/// <summary>
	/// Clones currently shown, in AddContent order; ResetButtons destroys and clears them.
	/// </summary>
	public List<MenuButtonHolder> _menuButtons;

	public CanvasGroup _conversationOverlay;

	public CanvasGroup _contentGroup;

	public LocationData _locationDataOffice;

	public LocationData _locationDataLobby;

	public CanvasGroup _fader;

	public MenuScreenLocationTrophyDisplay _trophyDisplay;

	[SerializeField]
	public Scrollbar _scrollbar;

	/// <summary>
	/// Length of every fade, in seconds of unscaled time.
	/// </summary>
	public const float FADE_TIME = 0.2f;

	public MenuButtonLockable sidequestShopButton;

	// Shows the current location's content afresh.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLocationData()
	{
		if (this._currentLocation != null)
		{
			this.RefreshLocation(true);
		}
	}
}
