using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GameObject that holds the card displayed on CharacterPage to represent a single RelationshipReward.
/// </summary>
public class MenuCharacterRelationshipRewardDisplayCard : MonoBehaviour
{
    /// <summary>
    /// The Image that displays the card's icon.
    /// </summary>
    public Image cardImage;
    /// <summary>
    /// The type of reward this card represents.
    /// </summary>
    public RelationshipReward.RewardType _rewardType;
    /// <summary>
    /// Used to smooth its movement.
    /// </summary>
    public SpringVector3 offsetSpring;
    /// <summary>
    /// The Animator that the flip animation is stored in, ie. when the player first looks at CharacterPage.
    /// </summary>
    public Animator cardAnimator;
    /// <summary>
    /// How long the flip animation takes.
    /// </summary>
    public float cardAnimationLength;

    /// <summary>
    /// Which actor is currently being displayed.
    /// </summary>
    public ActorData _currentActor;

    /// <summary>
    /// The sprite to use when this card represents RelationshipReward.RewardType.Dialogue.
    /// </summary>
    public Sprite _cardSpriteDialogue;
    /// <summary>
    /// The sprite to use when this card represents RelationshipReward.RewardType.Sidequest.
    /// </summary>
    public Sprite _cardSpriteSidequest;
    /// <summary>
    /// The sprite to use when this card represents RelationshipReward.RewardType.GenericGift.
    /// </summary>
    public Sprite _cardSpriteGenericGift;

    /// <summary>
    /// Set which type is to be displayed, along with the corresponding sprite for the card.
    /// </summary>
    /// <param name="reward"></param>
    /// <param name="actor"></param>
    public void SetRewardType(RelationshipReward.RewardType reward, ActorData actor)
    {
        _currentActor = actor;
        _rewardType = reward;
        Sprite s = null;
        switch (_rewardType)
        {
            case RelationshipReward.RewardType.Dialogue:
                s = _cardSpriteDialogue;
                break;
            case RelationshipReward.RewardType.Sidequest:
                s = _cardSpriteSidequest;
                break;
            case RelationshipReward.RewardType.GenericGift:
                s = _cardSpriteGenericGift;
                break;
        }
        cardImage.sprite = s;
    }

    /// <summary>
    /// Set the position of the entire card, optionally sizing it up slightly for drama.
    /// </summary>
    /// <param name="newOffset"></param>
    /// <param name="force"></param>
    public void SetPositionOffset(Vector3 newOffset, bool force)
    {
        RectTransform rTransform = gameObject.GetComponent<RectTransform>();
        if (force == true)
        {
            if (rTransform.parent != null && rTransform.parent.name == "[All Cards]" &&
                rTransform.parent.parent != null && rTransform.parent.parent.name == "Conveyor Belt Mask")
            {
                rTransform.localPosition = newOffset;
            }
            else
            {
                rTransform.localPosition = newOffset * UIPanelManager.instance.AssumedCanvasScaleFactor;
            }
            offsetSpring.Reset(rTransform.localPosition);

            return;
        }

        Vector3 scaledOffset = newOffset * UIPanelManager.instance.AssumedCanvasScaleFactor;
        offsetSpring.SetTargetValue(scaledOffset);
    }

    /// <summary>
    /// Set the colour of the card.
    /// </summary>
    /// <param name="c"></param>
    public void SetColor(Color c)
    {
        cardImage.color = c;
    }

    /// <summary>
    /// Move towards the target positional offset.
    /// </summary>
    public void Update()
    {
        Vector3 newValue = offsetSpring.GetNextValue();
        gameObject.GetComponent<RectTransform>().localPosition = newValue;
    }

    /// <summary>
    /// Play the collect animation for this card, then notify the caller that the card has been pulled out.
    /// </summary>
    /// <param name="onCardPullOut"></param>
    /// <returns></returns>
    public IEnumerator Collect(Action onCardPullOut)
    {
        cardAnimator.SetBool("COLLECTED", true);

        yield return new WaitForSeconds(cardAnimationLength);

        onCardPullOut?.Invoke();
    }
}
