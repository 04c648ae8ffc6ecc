using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

/// <summary>
/// Displays the ordered leveling-up rewards/unlocks for a single actor.
/// </summary>
public class MenuCharacterRelationshipRewardTimeline : MonoBehaviour
{
    /// <summary>
    /// Used to fade this whole panel in and out.
    /// </summary>
    public CanvasGroup holder;
    
    /// <summary>
    /// The Animator on this GameObject.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// The animation ID for the bool to make this visible/hidden.
    /// </summary>
    public const string ANIM_ID_BOOL_VISIBLE = "VISIBLE";
    /// <summary>
    /// The animation ID for the trigger for when an element is unlocked.
    /// </summary>
    public const string ANIM_ID_TRIGGER_UNLOCK = "UNLOCK";
    /// <summary>
    /// How long the animation ID for the trigger takes.
    /// </summary>
    public float unlockAnimationDuration = 0.15f;

    /// <summary>
    /// The caption for the leveling-up rewards/unlocks display, a localized version of "Relationship Rewards".
    /// </summary>
    public TMPro.TextMeshProUGUI textUnlockCaption;
    public AxKLocalizedText textUnlockCaption_Localized;

    /// <summary>
    /// The actual display elements, including the template for the next one to show, and the follower ones.
    /// </summary>
    public List<MenuCharacterRelationshipRewardTimelineElement> _elements = new List<MenuCharacterRelationshipRewardTimelineElement>();
    /// <summary>
    /// The template element for the next one to unlock, which hangs by the side of the bar when not hiding it.
    /// </summary>
    public MenuCharacterRelationshipRewardTimelineElement templateNextElement;
    /// <summary>
    /// The template element for followers of the next one to unlock, that are displayed in a chain beneath it.
    /// </summary>
    public MenuCharacterRelationshipRewardTimelineElement templateFollowerElement;
    /// <summary>
    /// The maximum number of templates to show beyond the next one to unlock.
    /// </summary>
    public int numVisibleElements = 3;

    /// <summary>
    /// Used to show how faded out and of the template elements can be displayed.
    /// </summary>
    public Gradient alphaGradient;

    /// <summary>
    /// The actor currently being represented.
    /// </summary>
    public ActorData _currentActor = null;

    /// <summary>
    /// Store some computationally expensive references.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by Unity.")]
    public void Awake()
    {
        if (textUnlockCaption_Localized == null)
            textUnlockCaption_Localized = textUnlockCaption.GetComponent<AxKLocalizedText>();
    }

    /// <summary>
    /// Set up the display of what rewards are still to unlock, for the specific character.
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="isGivingGift"></param>
    /// <param name="hasMetActor"></param>
    public void SetupDisplay(ActorData actor, bool isGivingGift, bool hasMetActor = true)
    {
        _currentActor = actor;
        ClearElements();

        if (hasMetActor == false)
            holder.gameObject.SetActive(false);
        else
            holder.gameObject.SetActive(true);

        // Workaround gift:
        if (RelationshipGift.GetTypeFromString(actor.relationshipGift_Current) == RelationshipGift.GiftType.Workaround)
        {
            MenuCharacterRelationshipRewardTimelineElement timelineElement = GameObject.Instantiate(templateNextElement, templateNextElement.transform.parent).GetComponent<MenuCharacterRelationshipRewardTimelineElement>();
            _elements.Add(timelineElement);
            RelationshipReward reward = new RelationshipReward();
            reward.refID = RelationshipGift.Workaround.ID;
            reward.xpValue = RelationshipGift.Workaround.XP;
            reward.reward = RelationshipReward.RewardType.GenericGift;
            timelineElement.SetReward(reward, hasMetActor);
            timelineElement.SetAlpha(1f);
            timelineElement.gameObject.SetActive(true);
            
            return;
        }

        ActorData.RelationshipInfo relationshipInfo = actor._relationshipInfo;
        List<RelationshipUnlock> levelUnlocks = actor.GetRelationship().GetLevelUnlocks(relationshipInfo.level);

        // Spawn next element regardless:
        for (int i = 0; i < 1; i++)
        {
            MenuCharacterRelationshipRewardTimelineElement timelineElement = GameObject.Instantiate(templateNextElement, templateNextElement.transform.parent).GetComponent<MenuCharacterRelationshipRewardTimelineElement>();
            _elements.Add(timelineElement);

            if (levelUnlocks.Count <= i)
            {
                timelineElement.SetReward(null);
                timelineElement.SetLevel("");
                timelineElement.SetAlpha(1f);
                timelineElement.gameObject.SetActive(true);
            }
            else
            {
                RelationshipUnlock unlock = levelUnlocks[i];
                if (unlock.relationshipRewards.Length > 0)
                {
                    RelationshipReward reward = unlock.relationshipRewards[0];
                    timelineElement.SetReward(reward, hasMetActor);
                    timelineElement.SetAlpha(1f);
                    if (reward.reward != RelationshipReward.RewardType.Portal)
                        timelineElement.gameObject.SetActive(true);
                }
            }
        }

        // Spawn follower elements:
        for (int i = 1; i < levelUnlocks.Count; i++)
        {
            MenuCharacterRelationshipRewardTimelineElement timelineElement =
                GameObject.Instantiate(templateFollowerElement, templateFollowerElement.transform.parent).GetComponent<MenuCharacterRelationshipRewardTimelineElement>();
            _elements.Add(timelineElement);

            RelationshipUnlock unlock = levelUnlocks[i];
            if (unlock.relationshipRewards.Length > 0)
            {
                RelationshipReward reward = unlock.relationshipRewards[0];
                timelineElement.SetReward(reward, hasMetActor);

                if (reward.reward != RelationshipReward.RewardType.Portal)
                    timelineElement.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Set whether this is visible.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="animate"></param>
    /// <summary>
    /// Set up the timeline again for the current actor at the given level and XP.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="xp"></param>
    public void SetupTimeline(int level, int xp)
    {
        if (_currentActor != null)
            SetupDisplay(_currentActor, false, xp > 0);
    }

    public void SetVisible(bool visible, bool animate)
    {
        animator.SetBool("VISIBLE", visible);
    }

    /// <summary>
    /// Play the unlock animation for the next reward, then rebuild the display for the current actor.
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnRewardEarned()
    {
        UnlockNextReward();

        yield return new WaitForSeconds(unlockAnimationDuration);

        if (_currentActor != null)
            SetupDisplay(_currentActor, false);
    }

    /// <summary>
    /// Play the animation for unlocking the value shown by the bottom of the bar on the right.
    /// </summary>
    public void UnlockNextReward()
    {
        animator.SetTrigger("UNLOCK");
    }

    /// <summary>
    /// Destroy all the display elements, keeping templates.
    /// </summary>
    public void ClearElements()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            if (_elements[i].gameObject != templateNextElement.gameObject &&
                _elements[i].gameObject != templateFollowerElement.gameObject)
            {
                Destroy(_elements[i].gameObject);
            }
        }
        _elements.Clear();
    }
}
