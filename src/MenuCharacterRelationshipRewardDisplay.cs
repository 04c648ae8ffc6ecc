using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds RelationshipReward cards to panels for CharacterPage.
/// </summary>
public class MenuCharacterRelationshipRewardDisplay : MonoBehaviour
{
    /// <summary>
    /// The template card to copy.
    /// </summary>
    public MenuCharacterRelationshipRewardDisplayCard cardTemplate;

    /// <summary>
    /// The cards that have been instantiated for the current relationship, so they can be cleared as needed.
    /// </summary>
    public List<MenuCharacterRelationshipRewardDisplayCard> _cards = new List<MenuCharacterRelationshipRewardDisplayCard>();

    /// <summary>
    /// Where the first card will appear on screen.
    /// </summary>
    public Vector3 cardOffset = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// How much offset should be added for each card, to the previous card's, to give a layered effect.
    /// </summary>
    public Vector3 cardOffsetDecay = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// The Animator present on this GameObject.
    /// </summary>
    public Animator uiAnimator;
    /// <summary>
    /// Used to fade the colour of the cards out at the same time as the MemoryFragmentDisplay, so that fading the panel out has the desired effect.
    /// </summary>
    public Gradient cardColorGradient;

    /// <summary>
    /// The last actor that was set up.
    /// </summary>
    public ActorData _currentActor = null;

    /// <summary>
    /// Set the state of the display and rebuild the cards to match the relationship with this character.
    /// </summary>
    /// <param name="actor"></param>
    public void SetupDisplay(ActorData actor)
    {
        ClearCards();

        // Player has not met this character:
        if (actor.HasMetActor() == false)
            return;

        List<RelationshipUnlock> gainedUnlocks = actor.GetGainedUnlocks();
        if (gainedUnlocks.Count == 0)
            return;

        List<RelationshipReward> allRewards = new List<RelationshipReward>();
        for (int i = 0; i < gainedUnlocks.Count; i++)
        {
            RelationshipUnlock unlock = gainedUnlocks[i];
            for (int j = 0; j < unlock.relationshipRewards.Length; j++)
            {
                RelationshipReward reward = unlock.relationshipRewards[j];

                // Don't display portal-related rewards:
                if (reward.reward == RelationshipReward.RewardType.Portal)
                    continue;
                allRewards.Add(reward);
            }
        }

        for (int i = 0; i < allRewards.Count; i++)
        {
            RelationshipReward reward = allRewards[i];

            MenuCharacterRelationshipRewardDisplayCard rewardCard = Instantiate(cardTemplate, cardTemplate.transform.parent.transform);
            rewardCard.gameObject.SetActive(true);
            rewardCard.SetRewardType(reward.reward, actor);
            rewardCard.SetColor(Color.white);
            _cards.Add(rewardCard);

            if (i == 0)
            {
                rewardCard.SetPositionOffset(cardOffset, true);
            }
            else
            {
                rewardCard.SetPositionOffset(_cards[_cards.Count - 2].offsetSpring.GetTargetValue(), true);
                Vector3 offset = rewardCard.offsetSpring.GetTargetValue();
                rewardCard.SetPositionOffset(offset + cardOffsetDecay, true);
            }
        }
    }

    /// <summary>
    /// Destroy all generated cards, for the current actor.
    /// </summary>
    public void ClearCards()
    {
        for (int i = 0; i < _cards.Count; i++)
        {
            Destroy(_cards[i].gameObject);
        }
        _cards.Clear();
    }

    /// <summary>
    /// Set whether the display is visible, optionally fading it in, with (re)setting the cards to represent the current relationship.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="animate"></param>
    /// <param name="actor"></param>
    public void SetVisible(bool visible, bool animate, ActorData actor)
    {
        if (visible == true)
        {
            _currentActor = actor;
            SetupDisplay(_currentActor);
        }
        else
        {
            _currentActor = null;
            ClearCards();
        }
    }

    /// <summary>
    /// Play the animation for collecting a single reward, fading it in and possibly levelling up the relationship as well.
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnRewardEarned()
    {
        MenuCharacterRelationshipRewardDisplayCard rewardCard = Instantiate(cardTemplate, cardTemplate.transform.parent.transform);
        rewardCard.gameObject.SetActive(true);
        rewardCard.SetRewardType(RelationshipReward.RewardType.Dialogue, _currentActor);
        rewardCard.SetPositionOffset(new Vector3(0f, 0f, -30f), true);
        _cards.Add(rewardCard);

        uiAnimator.SetBool("VISIBLE", true);
        yield return StartCoroutine(rewardCard.Collect(null));

        yield return new WaitForSeconds(2f);

        uiAnimator.SetBool("VISIBLE", false);
        yield break;
    }
}
