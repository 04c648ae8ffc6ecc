/*
 * Base for lockable menu buttons. It keeps a lock flag mirrored by a lock icon, new-content and
 * gift markers computed from per-actor data, and the group's selection memory. Pointer enter and
 * exit are forwarded to the MenuButtonHolder on the same object, but only while it is marked
 * interactable. An autoUnlock button is unlocked again each time it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuButtonLockable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Button _button;
    public Image _lockedStatusImage;
    public bool _locked = false;
    /// <summary>
    /// Per-actor flags. _CheckNewContent reads hasNewContent and hasGiftAvailable.
    /// </summary>
    public class HubActorData
    {
        public ActorData actor;
        public bool hasNewContent;
        public bool hasGiftAvailable;
        // How the actor's portrait shows: with an alert, with the default message, with the gift
        // frame, and its opacity.
        public bool alerted;
        public bool defaultMessageCondition;
        public bool showGiftFrame;
        public float alpha = 1f;

        public void UpdateGiftAvailable()
        {
        }
    }

    public List<HubActorData> _hubActorData;
    public bool autoUnlock = false;
    public Sprite newContentStatusSprite;
    public string newContentIconName;
    public GameObject _newContentStatusObject;
    public MenuButtonHolder _menuButtonHolder;
    // Selection memory of a button group: the button selected last, the last one enabled, the one
    // to select first, and the screen that last took focus from the group.
    public MenuButtonHolder most_recent_selection;
    public MenuButtonHolder lastEnabledButton;
    public MenuButtonHolder defaultSelectedItem;
    public MenuScreen mostRecentScreen;

    /// <summary>
    /// Fetched from this GameObject on first use, so the pointer handlers work without the field
    /// being set.
    /// </summary>
    public MenuButtonHolder ButtonHolder
    {
        get
        {
            if (_menuButtonHolder == null)
                _menuButtonHolder = GetComponent<MenuButtonHolder>();
            return _menuButtonHolder;
        }
    }

    public virtual void Start()
    {
        // The locked popup sound plays only when the button starts locked and has a lock icon.
        if (_lockedStatusImage && _locked)
            AudioController.instance.PlaySFX(GameController.Instance.lockedMenuPopupSFX);
    }

    public void OnEnable()
    {
        if (autoUnlock)
            SetLocked(false);
    }

    public virtual void SetLocked(bool locked)
    {
        // The image's enabled flag follows the lock state. _CheckNewContent separately toggles the
        // image's GameObject, and both must be on for the icon to show.
        _locked = locked;
        if (_lockedStatusImage)
        {
            _lockedStatusImage.enabled = locked;
        }
    }

    // Shows or hides the button's alert (its new-content marker).
    public void SetAlerted(bool alerted)
    {
        if (_newContentStatusObject) _newContentStatusObject.SetActive(alerted);
    }

    public bool GetLocked()
    {
        return _locked;
    }

    public virtual void _CheckNewContent()
    {
        // _hubActorData must be assigned first; MenuButtonHubAction.SetAction does this before
        // calling. An empty list hides the new-content marker.
        if (_hubActorData.Count <= 0)
        {
            if (_newContentStatusObject) _newContentStatusObject.SetActive(false);
            return;
        }

        bool activateNewContent = false;
        bool activateGift = false;
        // Any entry with new content turns the marker on, and any entry with a gift turns the lock
        // image's object on.
        foreach (var s in _hubActorData)
        {
            if (s.hasNewContent) activateNewContent = true;
            if (s.hasGiftAvailable) activateGift = true;
        }

        if (_newContentStatusObject) _newContentStatusObject.SetActive(activateNewContent);
        if (_lockedStatusImage) _lockedStatusImage.gameObject.SetActive(activateGift);
    }

    public virtual void CheckNewContent(LocationData specificLocationData,
        bool calledRecursively = false)
    {
        if (_hubActorData.Count <= 0)
        {
            if (_newContentStatusObject) _newContentStatusObject.SetActive(false);
            return;
        }

        bool activateNewContent = false;
        bool activateGift = false;
        if (_newContentStatusObject) _newContentStatusObject.SetActive(activateNewContent);
        if (_lockedStatusImage) _lockedStatusImage.gameObject.SetActive(activateGift);
    }

    public virtual List<HubActorData> GetHubActorData(List<HubAction> hubActions)
    {
        // Returns a new, empty list on every call.
        List<HubActorData> hubActorsData = new List<HubActorData>();

        return hubActorsData;
    }

    public bool DoesActionHaveObjectiveMarker(HubAction actionRef)
    {
        return false;
    }

    public bool DoesActionHaveNewContent(HubAction actionRef)
    {
        return false;
    }

    public void CreateNewContentStatusIcon()
    {
    }

    public virtual void OnPointerEnter(PointerEventData pointerEventData)
    {
        // Pointer events are dropped while the holder is not marked interactable. Canvas group
        // state is not checked here.
        if (ButtonHolder.ShouldBeInteractable == false)
            return;

        ButtonHolder.MouseEnterCallback();
    }

    public virtual void OnPointerExit(PointerEventData pointerEventData)
    {
        if (ButtonHolder.ShouldBeInteractable == false)
            return;

        ButtonHolder.MouseExitCallback();
    }
}
