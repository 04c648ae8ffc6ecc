/*
 * Generic confirm popup. A caller passes a localization key and up to three callbacks, and the
 * popup shows one of four visual styles and plays that style's sound. It then runs whichever
 * callback matches the button pressed. _isPopupActive is set when a popup is shown and cleared by
 * any of the three button handlers, and GetIsPopupActive reports it to other code.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using TMPro;

public class MenuScreenPopup : MenuScreen
{
    //yes style can pivot between yes and accept
    public enum YesButtonStyle { Yes, Accept }
    public enum Style { Default, Store, Info, Relationship }

    public GameObject _buttonYes;
    public Action _onPressButtonYes;
    public GameObject _buttonNo;
    public Action _onPressButtonNo;
    public GameObject _buttonCancel;
    public Action _onPressButtonCancel;
    public TextMeshProUGUI _descriptionText;
    public bool _isPopupActive;
    public Action _onGamepadCancel;

    public string _sfxPopupDefault;
    public string _sfxPopupStore;
    public string _sfxPopupInfo;
    public string _sfxPopupRelationship;

    public GameObject[] _activePopupStyleDefault;
    public GameObject[] _activePopupStyleStore;
    public GameObject[] _activePopupStyleInfo;
    public GameObject[] _activePopupStyleRelationship;

    public Animator _animator;

    public TorvaBexLocalizedText yesButtonLocalizedText;
    public TorvaBexLocalizedText descriptionTextLocalizedText;

    public GameObject _previouslySelectedGameObject;

    public void SetYesButtonStyle(YesButtonStyle newStyle)
    {
        if (_buttonYes == null)
            return;
        if (yesButtonLocalizedText == null)
            return;
    }
    /// <summary>
    /// Each call replaces all three callbacks, so No and Cancel handlers from an earlier popup do
    /// not carry over when they are left unset. The label is a localization key, not display text.
    /// </summary>
    public void SetPopup(string label, Action onPressButtonYes, Action onPressButtonNo = null, Action onPressButtonCancel = null, Style popupStyle = Style.Default)
    {
        // The style objects are switched before the layout rebuild, so the rebuild measures the
        // objects that will be shown.
        SetPopupStyle(popupStyle);
        //*0.3.0.2* force a layout to keep popup text from looking like it changes justification on first appearance
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
        
        if (_descriptionText != null)
        {
            _descriptionText.enabled = true;
            // Assumes the localized-text component is assigned whenever the description text is,
            // since only the text is null-checked.
            descriptionTextLocalizedText.localizationKey = label;
            descriptionTextLocalizedText.Localize();
        }
        // Yes is the first element gamepad navigation lands on.
        _firstNavElement = _buttonYes;

        _onPressButtonYes = onPressButtonYes;
        _onPressButtonNo = onPressButtonNo;
        _onPressButtonCancel = onPressButtonCancel;
        _isPopupActive = true;

        switch (popupStyle)
        {
            case Style.Default:
                MenuSoundController.TriggerSFX(_sfxPopupDefault);
                break;
            case Style.Store:
                MenuSoundController.TriggerSFX(_sfxPopupStore);
                break;
            case Style.Info:
                MenuSoundController.TriggerSFX(_sfxPopupInfo);
                break;
            case Style.Relationship:
                MenuSoundController.TriggerSFX(_sfxPopupRelationship);
                break;
        }
    }

    public void SetPopupStyle(Style newStyle)
    {
        // All four sets are turned off first so only the chosen style remains. An object listed in
        // two sets ends active if either of them is the chosen set.
        SetAllGameObjectsActive(_activePopupStyleDefault, false);
        SetAllGameObjectsActive(_activePopupStyleStore, false);
        SetAllGameObjectsActive(_activePopupStyleInfo, false);
        SetAllGameObjectsActive(_activePopupStyleRelationship, false);

        switch(newStyle)
        {
            case Style.Default:
                SetAllGameObjectsActive(_activePopupStyleDefault, true);
                break;
            case Style.Store:
                SetAllGameObjectsActive(_activePopupStyleStore, true);
                break;
            case Style.Info:
                SetAllGameObjectsActive(_activePopupStyleInfo, true);
                break;
            case Style.Relationship:
                SetAllGameObjectsActive(_activePopupStyleRelationship, true);
                break;
        }
    }

    public void SetAllGameObjectsActive(GameObject [] goArray, bool state)
    {
        // Every array and every element must be assigned, because a null array or entry throws
        // here.
        for (int i = 0; i < goArray.Length; ++i)
        {
            goArray[i].SetActive(state);
        }
    }

    public void OnGamepadCancel()
    {
        if (_onGamepadCancel != null)//cancel button 
            _onGamepadCancel();

        // The cursor is hidden even when no cancel handler is set.
        Cursor.visible = false;
    }

    public bool GetIsPopupActive()
    {
        if (_isPopupActive)
            return true;
        return false;
    }

    

    public override void SetVisible(bool vis, bool animate, bool interactable = true)
    {
        base.SetVisible(vis, animate, interactable);

    }
    
    public void OnPressButtonYes()
    {
        // The flag is cleared before the callback runs. A callback that opens a new popup
        // therefore leaves it set again, instead of having it cleared afterwards.
        _isPopupActive = false;

        if (_onPressButtonYes != null)
            _onPressButtonYes();
    }
    public void OnPressButtonNo()
    {
        // Only No plays the cancel sound; Yes and Cancel play none here.
        _isPopupActive = false;

        MenuSoundController.TriggerSFX("UI_BASIC_CANCEL");

        if (_onPressButtonNo != null)
            _onPressButtonNo();
    }
    public void OnPressButtonCancel()
    {
        _isPopupActive = false;

        if (_onPressButtonCancel != null)
            _onPressButtonCancel();
    }
    
}
