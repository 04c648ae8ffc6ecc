/*
 * Manages tabbed options panels. Awake enables or disables each panel by platform flags. While
 * visible, Update cycles tabs on tab input, skipping disabled panels, and Pause or Start clicks
 * the revert-to-defaults button. Changing tabs deselects the other panels, then selects and
 * refreshes the new one. Showing and hiding toggle the CRT audio effect. Apply and the dirty check
 * consult only enabled panels.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class OptionsMenuTabManager : MenuScreen
{
	[Serializable]
	public struct OptionsMenuPanel
	{
		public TorvaBexLocalizedText panelTitle;

		public MenuScreenOptionsPanel panel;

		public bool switchOnly;

		public bool pcOnly;
	}

	[SerializeField]
	private TextMeshProUGUI _leftArrowText;

	[SerializeField]
	private TextMeshProUGUI _rightArrowText;

	[SerializeField]
	private List<OptionsMenuPanel> _panels;

	[SerializeField]
	private MenuButtonHolder _revertToDefaultsButton;

	/// <summary>
	/// Index into _panels of the shown tab; it starts at 0.
	/// </summary>
	private int _selectedPanelIndex;

	private float _inputTimer;

	private bool _visible;

	private MainMenu.State _lastScreen;

	public MainMenu.State LastScreen
	{
		get
		{
			return _lastScreen;
		}
		set
		{
			_lastScreen = value;
		}
	}

	public void Awake()
	{
		// A panel is disabled on Switch when pcOnly, and on any other platform when switchOnly, so
		// a panel with both flags is disabled everywhere.
		foreach (OptionsMenuPanel optionsMenuPanel in _panels.ToArray())
		{
			bool enabled = true;
			if (UpdateManager.Platform == UpdateManager.PlatformType.Switch && optionsMenuPanel.pcOnly)
			{
				enabled = false;
			}
			else if (UpdateManager.Platform != UpdateManager.PlatformType.Switch && optionsMenuPanel.switchOnly)
			{
				enabled = false;
			}
			optionsMenuPanel.panel.Initialise(enabled);
		}
	}

	public void Start()
	{
		AudioController.instance.DisableCRTEffect();
		// Deselects every panel except the starting index; the starting panel is not explicitly
		// selected here.
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			if (i != _selectedPanelIndex)
			{
				_panels[i].panel.TryDeselect();
			}
		}
		UpdateButtonsPrompt();
	}

	public void Update()
	{
		if (!_visible)
		{
			return;
		}
		// Only one action is handled per frame, and a tab switch returns before the Pause/Start
		// check.
		if (InputManagerHelpers.PlayerInput.actions["MenuTabRight"].triggered)
		{
			OnRightTabButton();
			return;
		}
		if (InputManagerHelpers.PlayerInput.actions["MenuTabLeft"].triggered)
		{
			OnLeftTabButton();
			return;
		}
		if (InputManagerHelpers.PlayerInput.actions["Pause"].triggered || InputManagerHelpers.PlayerInput.actions["Start"].triggered)
		{
			_revertToDefaultsButton.ClickCallback();
		}
	}

	public void OnInputDeviceChanged(InputDevice inputDevice)
	{
		UpdateButtonsPrompt();
	}

	public override void OnSetVisible(bool animate)
	{
		_visible = true;
		if (AudioController.instance != null)
		{
			AudioController.instance.EnableCRTEffect();
		}
		UpdateButtonsPrompt();
	}

	public void UpdateButtonsPrompt()
	{
		// Builds a TextMeshPro sprite tag for the bound icon. The flag is true when any joystick
		// name is reported, so the icon follows whether a controller is present.
		_leftArrowText.text = "<sprite name=\"" + InputManagerHelpers.GetActionIconName(InputManagerHelpers.PlayerInput.actions["MenuTabLeft"], Input.GetJoystickNames().Length > 0) + "\">";
		_rightArrowText.text = "<sprite name=\"" + InputManagerHelpers.GetActionIconName(InputManagerHelpers.PlayerInput.actions["MenuTabRight"], Input.GetJoystickNames().Length > 0) + "\">";
	}

	public override void OnSetInvisible(bool animate)
	{
		_visible = false;
		// Hiding deselects the current panel so no panel keeps selection.
		_panels[_selectedPanelIndex].panel.TryDeselect();
		if (AudioController.instance != null)
		{
			AudioController.instance.DisableCRTEffect();
		}
	}

	public void OnApplyChanges()
	{
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			if (!_panels[i].panel.IsDisabled)
			{
				_panels[i].panel.ApplyChanges();
			}
		}
	}

	public void RefreshPanels()
	{
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			_panels[i].panel.Refresh();
		}
	}

	public void OnSelectPanel(int panelIndex)
	{
		// TryChangeTabs runs the callback at once, so the switch is immediate; a null callback
		// does nothing.
		TryChangeTabs(delegate
		{
			for (int i = _panels.Count - 1; i >= 0; i--)
			{
				if (i != panelIndex)
				{
					_panels[i].panel.TryDeselect();
				}
			}
			SelectPanel(panelIndex);
		});
	}

	public void TryChangeTabs(System.Action swapTabCallback)
	{
		swapTabCallback?.Invoke();
	}

	public void SelectPanel(int panelIndex)
	{
		_selectedPanelIndex = panelIndex;
		_panels[_selectedPanelIndex].panel.Select();
		_panels[_selectedPanelIndex].panel.Refresh();
	}

	public void OnRightTabButton()
	{
		TryChangeTabs(delegate
		{
			OnRightTab();
		});
	}

	public void OnRightTab()
	{
		// Every panel, including the current one, is deselected before moving.
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			_panels[i].panel.TryDeselect();
		}
		_selectedPanelIndex++;
		if (_selectedPanelIndex >= _panels.Count)
		{
			_selectedPanelIndex = 0;
		}
		// Disabled panels are skipped by recursing. With three panels where index 1 is disabled,
		// moving right from 0 lands on 2. This relies on at least one panel being enabled.
		if (_panels[_selectedPanelIndex].panel.IsDisabled)
		{
			OnRightTab();
		}
		else
		{
			SelectPanel(_selectedPanelIndex);
		}
	}

	public void OnLeftTabButton()
	{
		TryChangeTabs(delegate
		{
			OnLeftTab();
		});
	}

	public void OnLeftTab()
	{
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			_panels[i].panel.TryDeselect();
		}
		_selectedPanelIndex--;
		if (_selectedPanelIndex < 0)
		{
			// Wraps from the first tab to the last, e.g. with 4 panels, left from 0 goes to 3.
			_selectedPanelIndex = _panels.Count - 1;
		}
		if (_panels[_selectedPanelIndex].panel.IsDisabled)
		{
			OnLeftTab();
		}
		else
		{
			SelectPanel(_selectedPanelIndex);
		}
	}

	public bool GetIsDirty()
	{
		for (int i = _panels.Count - 1; i >= 0; i--)
		{
			// A disabled panel never makes the menu dirty, even when its own flag is set.
			if (!_panels[i].panel.IsDisabled && _panels[i].panel.IsDirty)
			{
				return true;
			}
		}
		return false;
	}

	public void ApplyCRTEffect(bool enabled)
	{
		if (enabled)
		{
			AudioController.instance.EnableCRTEffect();
		}
		else
		{
			AudioController.instance.DisableCRTEffect();
		}
	}

	public void UpdateTabButtonNavigation()
	{
	}
}
