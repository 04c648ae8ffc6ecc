/*
 * A Selectable that cycles through a list of strings with left and right buttons or horizontal
 * moves, wrapping at both ends. SetStrings supplies the list and whether entries are localization
 * keys. SetTitleKey sets the title and the callback run after each index change. Each press also
 * calls UpdateManager.UpdateSettings, plays a scroll sound and raises OnSelectorValueChanged.
 * Selection tints a list of graphics.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StringListSelectorPrefab : Selectable
{
	[SerializeField]
	private Button _leftButton;

	[SerializeField]
	private Button _rightButton;

	[SerializeField]
	private List<Graphic> _imagesToSelect;

	[SerializeField]
	private TorvaBexLocalizedText _titleText;

	[SerializeField]
	private TorvaBexLocalizedText _selectionText;

	[SerializeField]
	private UISelectableSpriteDisplay _selectableSpriteDisplay;

	private List<string> _possibleStrings;

	private int _currentStringIndex;

	private bool _localisedText;

	private string _localisationKey;

	public Action OnSelectorValueChanged;

	public Action _onUpdateCurrentSelectedString;

	public Selectable SelectableItem => this;

	/// <summary>
	/// Requires SetStrings to have run and the index to be inside the list.
	/// </summary>
	public string CurrentSelectedString => _possibleStrings[_currentStringIndex];

	public void Start()
	{
		_selectableSpriteDisplay.Init(SelectableItem);
	}

	public void SetTitleKey(string key, Action onSelectSpriteDisplay, Action onExitSpriteDisplay, Action onUpdateCurrentSelectedString)
	{
		_localisationKey = key;
		_titleText.SetKey(key);
		_selectableSpriteDisplay.SetSpriteStates(onSelectSpriteDisplay, onExitSpriteDisplay, null);
		_onUpdateCurrentSelectedString = onUpdateCurrentSelectedString;
	}

	public virtual void SetSelectionIndex(int currentIndex)
	{
		_currentStringIndex = currentIndex;
		// Localized entries are treated as keys, and the title key picks the styling. Language and
		// subtitle selectors get size 60 and a lighter font weight, and the two numeric keys get
		// size 60 only. Any other title replaces the selection text with the title key itself, at
		// size 48.
		if (_localisedText)
		{
			_selectionText.SetKey(_possibleStrings[currentIndex]);
			switch (_localisationKey)
			{
			case "Option_Language":
			case "Option_Subtitle":
				_selectionText.textMeshProUGUI.fontSize = 60f;
				_selectionText.textMeshProUGUI.fontMaterial.SetFloat(ShaderUtilities.ID_WeightNormal, 0.2f);
				break;
			case "5614400":
			case "5640300":
				_selectionText.textMeshProUGUI.fontSize = 60f;
				break;
			default:
				_selectionText.SetKey(_localisationKey);
				_selectionText.textMeshProUGUI.fontSize = 48f;
				break;
			}
			// The font follows the current language on every localized change.
			_selectionText.textMeshProUGUI.font = StringTableManager.CurrentLanguageFontAsset;
		}
		else
		{
			_selectionText.SetString(_possibleStrings[currentIndex]);
		}
		if (_onUpdateCurrentSelectedString != null)
		{
			_onUpdateCurrentSelectedString();
		}
	}

	public void SetStrings(List<string> strings, bool localised)
	{
		_possibleStrings = strings;
		_localisedText = localised;
	}

	public string GetCurrentSelectionString()
	{
		return _possibleStrings[_currentStringIndex];
	}

	public int GetCurrentSelectionIndex()
	{
		return _currentStringIndex;
	}

	public void OnSelectorChanged()
	{
		if (_onUpdateCurrentSelectedString != null)
		{
			_onUpdateCurrentSelectedString();
		}
		if (OnSelectorValueChanged != null)
		{
			OnSelectorValueChanged();
		}
	}

	public virtual void OnLeftButtonPressed()
	{
		// A non-interactable button plays the error sound and leaves the index unchanged.
		if (!_leftButton.interactable)
		{
			AudioController.instance.PlayUISound(AudioControllerUI.SFXUI.SFX_Error);
			return;
		}
		_currentStringIndex--;
		// Wraps, e.g. with 3 strings, left from index 0 goes to 2.
		if (_currentStringIndex < 0)
		{
			_currentStringIndex = _possibleStrings.Count - 1;
		}
		SetSelectionIndex(_currentStringIndex);
		UpdateManager.UpdateSettings();
		Debug.Log("DOES OptionsMenu have to be dirty to make manager update?", base.gameObject);
		AudioController.instance.PlayUISound(AudioControllerUI.SFXUI.SFX_UI_Scroll_Options);
		_leftButton.GetComponent<PressableButton>().ForceButtonVisual();
		// OnSelectorChanged runs the update callback again after SetSelectionIndex has run it,
		// then raises OnSelectorValueChanged.
		OnSelectorChanged();
	}

	public virtual void OnRightButtonPressed()
	{
		if (!_rightButton.interactable)
		{
			AudioController.instance.PlayUISound(AudioControllerUI.SFXUI.SFX_Error);
			return;
		}
		_currentStringIndex++;
		if (_currentStringIndex >= _possibleStrings.Count)
		{
			_currentStringIndex = 0;
		}
		SetSelectionIndex(_currentStringIndex);
		UpdateManager.UpdateSettings();
		Debug.Log("DOES OptionsMenu have to be dirty to make manager update?", base.gameObject);
		AudioController.instance.PlayUISound(AudioControllerUI.SFXUI.SFX_UI_Scroll_Options);
		_rightButton.GetComponent<PressableButton>().ForceButtonVisual();
		OnSelectorChanged();
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		// Tinting is skipped outside play mode, for a null or empty list, or when the first
		// graphic is inactive.
		if (_imagesToSelect == null || _imagesToSelect.Count <= 0 || !_imagesToSelect[0].isActiveAndEnabled || !Application.isPlaying)
		{
			return;
		}
		// Only the Selected state uses the highlighted color. Every other state, including
		// Highlighted and Pressed, uses the normal color, and both are scaled by colorMultiplier.
		Color stateColor = ((state != SelectionState.Selected) ? colors.normalColor : colors.highlightedColor);
		Color targetColor = stateColor * colors.colorMultiplier;
		for (int i = _imagesToSelect.Count - 1; i >= 0; i--)
		{
			_imagesToSelect[i].CrossFadeColor(targetColor, colors.fadeDuration, ignoreTimeScale: true, useAlpha: true);
		}
	}

	public override void OnMove(AxisEventData eventData)
	{
		// Left and right moves change the value instead of moving focus; other directions navigate
		// as usual.
		if (eventData.moveDir == MoveDirection.Right)
		{
			OnRightButtonPressed();
		}
		else if (eventData.moveDir == MoveDirection.Left)
		{
			OnLeftButtonPressed();
		}
		else
		{
			base.OnMove(eventData);
		}
	}
}
