/*
 * Wraps a UI Toggle for an option with a localized title, and forwards both user changes and set
 * values to OnToggleValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleUIPrefab : MonoBehaviour
{
	[SerializeField]
	private Toggle _toggle;

	[SerializeField]
	private TorvaBexLocalizedText _titleText;

	[SerializeField]
	private UISelectableSpriteDisplay _selectableSpriteDisplay;

	public System.Action<bool> OnToggleValueChanged;

	public Selectable SelectableItem => _toggle;

	public bool Value
	{
		get
		{
			return _toggle.isOn;
		}
		// Sets the toggle without firing its own event but still raises OnToggleValueChanged, so
		// setting Value gives the same callback as a click.
		set
		{
			_toggle.SetIsOnWithoutNotify(value);
			if (OnToggleValueChanged != null)
			{
				OnToggleValueChanged(value);
			}
		}
	}

	public void Start()
	{
		_selectableSpriteDisplay.Init(SelectableItem);
	}

	public void Initialise(bool toggleValue, string localisationKey, System.Action onSelectSpriteDisplay, System.Action onExitSpriteDisplay)
	{
		// The listener is removed before isOn is set, so the initial value skips OnToggleChanged
		// and the callback below fires once instead. Repeated calls also don't stack handlers.
		_toggle.onValueChanged.RemoveAllListeners();
		_toggle.isOn = toggleValue;
		_titleText.SetKey(localisationKey);
		_toggle.onValueChanged.AddListener(OnToggleChanged);
		if (OnToggleValueChanged != null)
		{
			OnToggleValueChanged(_toggle.isOn);
		}
		_selectableSpriteDisplay.SetSpriteStates(onSelectSpriteDisplay, onExitSpriteDisplay, null);
	}

	public void OnToggleChanged(bool val)
	{
		if (OnToggleValueChanged != null)
		{
			// This reads isOn rather than val; both hold the new state.
			OnToggleValueChanged(_toggle.isOn);
		}
	}

	public void SetLocalisationKey(string key)
	{
		_titleText.SetKey(key);
	}
}
