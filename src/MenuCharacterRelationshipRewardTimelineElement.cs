using UnityEngine;
using TMPro;

/// <summary>
/// Stores display properties for a single reward, to be displayed on the MenuCharacterRelationshipRewardTimeline vertical display bar.
/// </summary>
public class MenuCharacterRelationshipRewardTimelineElement : MonoBehaviour
{
    /// <summary>
    /// Whether the element is the next element to be unlocked, or a follower display item.
    /// </summary>
    public bool isNextElement;

    /// <summary>
    /// The TMP_Text that displays what type of item the reward represents.
    /// </summary>
    public TMPro.TextMeshProUGUI textDisplay;
    public AxKLocalizedText textDisplay_Localized;
    /// <summary>
    /// The TMP_Text that displays the character's relationship level that will be required to show this element.
    /// </summary>
    public TMPro.TextMeshProUGUI textLevel;

    public Color textColorNextElementDefault;
    public Color textColorNextElementSpecial;
    public Color textColorFollowerDefault;
    public Color textColorFollowerAlt;

    /// <summary>
    /// The RelationshipReward that this element is based on.
    /// </summary>
    public RelationshipReward _reward;

    /// <summary>
    /// The CanvasGroup to fade this in and out with.
    /// </summary>
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Set the alpha to fade in or out.
    /// </summary>
    /// <param name="alpha"></param>
    public void SetAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    /// <summary>
    /// Set the level needed for this level to become visible.
    /// </summary>
    /// <param name="level"></param>
    public void SetLevel(string level)
    {
        textLevel.text = level;
    }

    /// <summary>
    /// Update the display to have a new RelationshipReward.
    /// </summary>
    /// <param name="reward"></param>
    /// <param name="hasMetActor"></param>
    public void SetReward(RelationshipReward reward, bool hasMetActor = true)
    {
        _reward = reward;
        if (reward == null)
        {
            textDisplay.text = "???";
            SetLevel("-?-");
            return;
        }
        bool isSpecialReward = false;
        bool isFollowerAlt = false;
        string unlockName = null;

        // String logic for the main caption, which should be overridden by the name of the ID:
        switch (reward.reward)
        {
            case RelationshipReward.RewardType.Dialogue:
                unlockName = reward.refID;
                break;

            case RelationshipReward.RewardType.Portal:
                break;

            case RelationshipReward.RewardType.Sidequest:
                if (hasMetActor == false)
                {
                    unlockName = $"Relationship GUI Sidequest Default"; // FORMAT NAME
                }
                else
                {
                    unlockName = $"Sidequest Default"; // FORMAT NAME
                }
                break;

            case RelationshipReward.RewardType.GenericGift:
                isSpecialReward = true;
                unlockName = $"Workaround"; // FORMAT NAME
                break;
        }

        // String logic to choose the right level to unlock:
        string levelUnlockDescriptor = $"PH{reward.xpValue}";
        if (isNextElement == false)
        {
            ActorData actor = GetComponentInParent<MenuCharacterRelationshipRewardTimeline>(true)._currentActor;
            int levelToShow = RelationshipData.GetLevelForXP(reward.xpValue, actor.characterName);
            levelUnlockDescriptor = levelToShow.ToString();
        }

        textDisplay.text = unlockName;

        textDisplay.enableVertexGradient = true;
        if (isSpecialReward == true)
        {
            textDisplay.colorGradient = new VertexGradient(Color.red, Color.blue, Color.green, Color.yellow);
        }
        else if (isNextElement == false && isFollowerAlt == true)
        {
            textDisplay.colorGradient = new VertexGradient(textColorFollowerAlt, textColorFollowerAlt, textColorFollowerDefault, textColorFollowerDefault);
        }
        else if (isNextElement == true)
        {
            if (isSpecialReward == true)
                textDisplay.colorGradient = new VertexGradient(textColorNextElementSpecial, textColorNextElementSpecial, textColorNextElementDefault, textColorNextElementDefault);
            else
                textDisplay.colorGradient = new VertexGradient(textColorFollowerAlt, textColorFollowerAlt, textColorNextElementDefault, textColorNextElementDefault);
        }
        else
        {
            textDisplay.colorGradient = new VertexGradient(textColorFollowerDefault, textColorFollowerDefault, textColorFollowerAlt, textColorFollowerAlt);
        }

        SetLevel(levelUnlockDescriptor);
    }

    /// <summary>
    /// Return the RelationshipReward this element represents.
    /// </summary>
    /// <returns></returns>
    public RelationshipReward GetReward()
    {
        return _reward;
    }

    /// <summary>
    /// Return the colour of text that should display this reward.
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public Color GetRewardColor(RelationshipReward reward)
    {
        switch (reward.reward)
        {
            case RelationshipReward.RewardType.Dialogue:
                return new Color32(255, 255, 255, 255);

            case RelationshipReward.RewardType.Portal:
                return new Color32(5, 190, 150, 255);

            case RelationshipReward.RewardType.Sidequest:
                return new Color32(94, 158, 146, 255);
            case RelationshipReward.RewardType.GenericGift:
                return new Color32(255, 255, 255, 255);
        }
        return Color.white;
    }
}
