/*
 * Drives the dialogue cut-in panel. SetVisible picks the actor's portrait for an emotion and the
 * matching frame, background, mask and shadow sprites, then raises the animator's VISIBLE flag;
 * Clear lowers it and can snap straight to the hidden state. Each frame, Update copies the scale
 * of the current actor's _cutInPosition transform onto the portrait and slides the portrait when
 * that transform's local position moves. _actorImageTransformStartPos is the reference point the
 * two share: SetVisible records it when the actor changes and Update advances it after each shift.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenDialogueCutIn : MonoBehaviour
{
    public Animator cutInAnimator;
    public Image cutInActorSprite;

    public bool _isVisible;
    public ActorData _currentActor;

    public bool _actorEditMode;
    public Transform actorImageTransform;
    public Vector3 _actorImageTransformStartPos;

    public Image maskFrame;
    public Image maskBG;
    public Image maskImageMask;
    public Image maskShadow;

    public Transform cutInPositionOffsetTransform;

    public void Start()
    {
        
    }

    public void SetVisible(ActorData newActor, Emotion emote, MenuScreenDialogueActor dialogueActor)
    {
        _isVisible = true;
        // The mask and start point are refreshed only when the actor changes; a repeat call for
        // the same actor only swaps the emotion sprite further down.
        if (_currentActor != newActor)
        {
            if(newActor != null)
            {
                UpdateMask(newActor._dialogueMask);

                // The emotion's enum value indexes _sprites, so the array needs an entry for every
                // Emotion that is passed in.
                cutInActorSprite.sprite = newActor._sprites[(int)emote];
                _actorImageTransformStartPos = actorImageTransform.localPosition;
            }
            else
            {
                cutInActorSprite.sprite = null;
                // With no actor the portrait is blank and the mask comes from a fixed slot in the
                // actor data; any other dialogueActor value keeps the previous mask.
                switch (dialogueActor)
                {
                    case MenuScreenDialogueActor.ActorYellow:
                        UpdateMask(DataManager.instance._actorData[1]._dialogueMask);
                        break;
                    case MenuScreenDialogueActor.ActorRed:
                        UpdateMask(DataManager.instance._actorData[0]._dialogueMask);
                        break;
                }
            }
        }

        if (newActor != null)
            cutInActorSprite.sprite = newActor._sprites[(int)emote];

        _actorEditMode = false;

        _currentActor = newActor;
        
        if(_currentActor != null && _currentActor._cutInPosition != null)
            cutInPositionOffsetTransform.localPosition = _currentActor._cutInPosition.localPosition;
        
        cutInAnimator.SetBool("VISIBLE", true);

        // Update sets the scale again on its next run, so this only holds until then.
        actorImageTransform.localScale = Vector3.one;
    }

    public void Clear(bool animate)
    {
        cutInActorSprite.sprite = null;
        _isVisible = false;

        cutInAnimator.SetBool("VISIBLE", false);

        // Without animation the animator is forced into INVISIBLE and stepped by one second, so
        // the hidden pose applies at once rather than after the transition.
        if(!animate)
        {
            cutInAnimator.Play("INVISIBLE");
            cutInAnimator.Update(1);
        }
    }

    public void Update()
    {
        actorImageTransform.localScale = Vector3.one;

        if (_currentActor != null && _currentActor._cutInPosition != null)
        {
            actorImageTransform.localScale = _currentActor._cutInPosition.lossyScale;

            // Worked example: the portrait was at (3,0,0) when the actor was set and
            // _cutInPosition sits at (10,5,0), so the shift is (7,5,0) and the portrait lands on
            // (10,5,0). The start point becomes (10,5,0), so nothing moves again until the cut-in
            // position changes.
            if (!_actorEditMode && _actorImageTransformStartPos != _currentActor._cutInPosition.localPosition)
            {
                actorImageTransform.localPosition += (_currentActor._cutInPosition.localPosition - _actorImageTransformStartPos);
                _actorImageTransformStartPos = _currentActor._cutInPosition.localPosition;
            }
        }
    }

    /// <summary>
    /// Freezes Update's sliding so the portrait keeps a hand-set offset; the next SetVisible clears
    /// the flag.
    /// </summary>
    public void UpdateActorOffset()
    {
        _actorEditMode = true;
    }

    public void UpdateMask(MenuScreenDialogueCutInMask mask)
    {
        maskFrame.sprite = mask.cutInMaskFrame;
        maskBG.sprite = mask.cutInMaskBG;
        maskImageMask.sprite = mask.imageMaskSprite;
        maskShadow.sprite = mask.shadowSprite;
    }
}
