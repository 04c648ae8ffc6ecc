/*
 * Shows one hub action as a lockable button: its name, thumbnail, gift marker, new-content marker
 * and lock state. SetAction binds the action and subscribes RefreshState to its change event.
 * Update re-checks availability every frame.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonHubAction : MenuButtonLockable
{
    public TorvaBexLocalizedText localizedText;
    public TextMeshProUGUI _text;
    public Image _thumbnail;
    public HubAction internalHubActionRef;
    public GameObject giftDisplayHolder;

    public void Update()
    {
        // Runs every frame, so IsAvailable sets the lock icon after SetAction and RefreshState
        // have applied IsLocked.
        if (internalHubActionRef != null)
            SetLocked(!internalHubActionRef.IsAvailable());
    }

    public void UpdateThumbnail(ActorData actor)
    {
        if (_newContentStatusObject)
        {
            _newContentStatusObject.SetActive(internalHubActionRef._isNewContent);
        }

        if (internalHubActionRef._isNewContent == false)
        {
            AudioController.instance.PlaySFX("playLoading");
            Action action = () => actor.AssignActorThumbnail(_thumbnail);
            // If the action has no new content, the sound plays now and the actor's thumbnail is
            // assigned 0.1 s later.
            new FrameworkUtil.WaitThenCallback(0.1f, action);
        }
    }

    public void SetAction(HubAction hubAction)
    {
        internalHubActionRef = hubAction;
        _hubActorData = GetHubActorData(new List<HubAction> { hubAction });
        _CheckNewContent();
        SetLocked(internalHubActionRef.IsLocked());
        _text.text = hubAction.GetDisplayName();
        localizedText.SetKey(_text.text);
        if (hubAction.thumbnailSprite)
            _thumbnail.sprite = hubAction.thumbnailSprite;

        giftDisplayHolder.SetActive(hubAction._hasGifts);
        // Each SetAction call adds another subscription to the action's change event.
        hubAction.OnActionsChanged += RefreshState;
    }

    public void RefreshState()
    {
        FrameworkUtil.UpdateLocalization(_text, localizedText);
        if (internalHubActionRef != null)
            SetLocked(internalHubActionRef.IsLocked());
    }

    public override void _CheckNewContent()
    {
        base._CheckNewContent();
    }
}
