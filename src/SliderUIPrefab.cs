/*
 * Wraps a UI Slider for an option. With an option entry, the slider runs over whole step counts
 * from 0, and each position maps to SliderMinimum plus position times StepSize. Without an entry,
 * it runs over whole values 1 to 5 used directly. The slider, the Value setter and Initialise all
 * refresh the label and raise OnSliderValueChanged with the real value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderUIPrefab : MonoBehaviour
{
	[SerializeField]
	private Slider _slider;

	[SerializeField]
	private TorvaBexLocalizedText _titleText;

	[SerializeField]
	private UISelectableSpriteDisplay _selectableSpriteDisplay;

	private string _localisationKey;

	private OptionsMenuPanelInformation.OptionEntry _optionEntry;

	private float _totalRange;

	private int _totalSteps;

	private float _currentValue;

	private bool _clampToStep;

	public System.Action<float> OnSliderValueChanged;

	public Selectable SelectableItem => _slider;

	public float Value
	{
		get
		{
			return _currentValue;
		}
		set
		{
			// Converts the real value to a step position without firing the slider's event, though
			// the callback below still fires. For minimum 0, step 0.1 and value 0.7, the position
			// is 7.
			_slider.SetValueWithoutNotify((_optionEntry != null) ? ((value - _optionEntry.SliderMinimum) / _optionEntry.StepSize) : value);
			_currentValue = value;
			UpdateText();
			if (OnSliderValueChanged != null)
			{
				OnSliderValueChanged(_currentValue);
			}
		}
	}

	public void Start()
	{
		_selectableSpriteDisplay.Init(SelectableItem);
	}

	public void Initialise(float sliderValue, string localisationKey, OptionsMenuPanelInformation.OptionEntry optionEntry, System.Action onSelectSpriteDisplay, System.Action onExitSpriteDisplay)
	{
		_localisationKey = localisationKey;
		_optionEntry = optionEntry;
		_selectableSpriteDisplay.RefreshNavigation();
		// Clearing listeners keeps repeated Initialise calls from stacking handlers, and the value
		// set below raises no OnSliderChanged.
		_slider.onValueChanged.RemoveAllListeners();
		if (optionEntry != null)
		{
			_totalRange = optionEntry.SliderMaximum - optionEntry.SliderMinimum;
			// The cast truncates: a range of 1 with step 0.3 gives 3 steps, so the top position
			// maps to 0.9.
			_totalSteps = (int)(_totalRange / optionEntry.StepSize);
			_slider.minValue = 0f;
			_slider.maxValue = _totalSteps;
			_slider.wholeNumbers = true;
			_slider.value = (sliderValue - optionEntry.SliderMinimum) / optionEntry.StepSize;
			_slider.interactable = true;
			_clampToStep = false;
		}
		else
		{
			_slider.minValue = 1f;
			_slider.maxValue = 5f;
			_slider.value = sliderValue;
			_slider.wholeNumbers = true;
			_slider.interactable = true;
			_clampToStep = true;
		}
		// _currentValue holds the real value, not the slider position.
		_currentValue = sliderValue;
		_slider.onValueChanged.AddListener(OnSliderChanged);
		UpdateCurrentValue();
		_selectableSpriteDisplay.SetSpriteStates(onSelectSpriteDisplay, onExitSpriteDisplay, null);
	}

	public void OnSliderChanged(float val)
	{
		if (_clampToStep)
		{
			// A fractional part above 0.5 rounds up, e.g. 2.7 becomes 3, while 2.3 is kept as is.
			float fraction = val % 1f;
			if (fraction > 0.5f)
			{
				val = Mathf.Ceil(val);
			}
		}
		if (_optionEntry != null)
		{
			// For example, step 0.5, minimum 1 and position 4 give 3.
			_currentValue = val * _optionEntry.StepSize + _optionEntry.SliderMinimum;
		}
		else
		{
			_currentValue = val;
		}
		UpdateText();
		if (OnSliderValueChanged != null)
		{
			OnSliderValueChanged(_currentValue);
		}
	}

	public void UpdateCurrentValue()
	{
		if (_optionEntry != null)
		{
			float sliderPosition = (_currentValue - _optionEntry.SliderMinimum) / _optionEntry.StepSize;
			_slider.value = sliderPosition;
		}
		else
		{
			_slider.value = _currentValue;
		}
		UpdateText();
		if (OnSliderValueChanged != null)
		{
			OnSliderValueChanged(_currentValue);
		}
	}

	public void UpdateText()
	{
		if (_titleText != null)
		{
			// With an entry, the value uses the entry's format string; otherwise it uses the plain
			// number.
			_titleText.SetQuantity(_localisationKey, UpdateManager.AccessibilityText, (_optionEntry != null) ? _currentValue.ToString(_optionEntry.SliderValueFormatString) : $"{_currentValue}");
		}
	}

	public void SetLocalisationKey(string key)
	{
		_localisationKey = key;
		UpdateText();
	}
}
