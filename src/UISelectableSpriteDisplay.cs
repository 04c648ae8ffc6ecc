/*
 * Sprite shown beside an options control (slider, toggle, list selector) while the control is
 * selected; it tells the options panel when the control gains and loses the selection (the
 * panel shows the setting's tip then).
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISelectableSpriteDisplay : MonoBehaviour
{
	public Image _selectedSprite;
	Selectable _selectable;
	Action _onSelect;
	Action _onExit;
	bool _selected;

	public void Init(Selectable selectable)
	{
		// The selection it has now is reported by the next Update.
		_selectable = selectable;
	}

	public void SetSpriteStates(Action onSelect, Action onExit, Action onSubmit)
	{
		_onSelect = onSelect;
		_onExit = onExit;
	}

	// Takes the control's selection state again at once (after the panel rebuilt its navigation).
	public void RefreshNavigation()
	{
		_selected = IsSelected();
		if (_selectedSprite != null)
			_selectedSprite.enabled = _selected;
	}

	bool IsSelected()
	{
		return _selectable != null && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == _selectable.gameObject;
	}

	public void Update()
	{
		bool selected = IsSelected();
		if (selected == _selected)
			return;
		RefreshNavigation();
		if (selected)
			_onSelect?.Invoke();
		else
			_onExit?.Invoke();
	}
}
