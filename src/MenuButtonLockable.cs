using System;
using System.Collections.Generic;
using Hub;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuButtonLockable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Button _button;
    public Image _lockedStatusImage;
    public bool _locked = false;
    public class HubActorData
    {
        public ActorData actor;
        public bool hasNewContent;
        public bool hasGiftAvailable;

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
        if (_lockedStatusImage)
            AudioController.instance.PlaySFX(GameController.instance.lockedMenuPopupSFX);
    }

    public void OnEnable()
    {
        if (autoUnlock)
            SetLocked(false);
    }

    public virtual void SetLocked(bool locked)
    {
        _locked = locked;
        if (_lockedStatusImage)
        {
            _lockedStatusImage.enabled = locked;
        }
    }

    public bool GetLocked()
    {
        return _locked;
    }

    public virtual void _CheckNewContent()
    {
        if (_hubActorData.Count <= 0)
        {
            if (_newContentStatusObject) _newContentStatusObject.SetActive(false);
            return;
        }

        bool activateNewContent = false;
        bool activateGift = false;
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
