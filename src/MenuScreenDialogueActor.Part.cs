/*
 * The stage-facing half of a dialogue actor: placing it on or off screen, loading its standing
 * sprite, showing emotion and reaction sprites, cut-in state, the talking routine and hiding.
 * Also holds the scaling state the animated half reads each frame.
 */
using System.Collections;
using UnityEngine;

public partial class MenuScreenDialogueActor
{
    /// <summary>
    /// A reaction pose of the actor's standing sprite.
    /// </summary>
    [System.Serializable]
    public class Reaction
    {
        public string reactionID;
        public Sprite sprite;
    }

    /// <summary>
    /// The standing sprite set of the actor on stage and its reaction poses.
    /// </summary>
    [System.Serializable]
    public class StandingSprite
    {
        public string spriteAsset;
        public Reaction[] reaction;

        public Reaction FindReaction(string reactionID)
        {
            foreach (Reaction r in reaction)
            {
                if (r.reactionID == reactionID)
                    return r;
            }
            return null;
        }
    }

    // The actor slots that stand for the yellow and the red actor when a cut-in has no actor data.
    public class ActorYellow : MenuScreenDialogueActor
    {
    }

    public class ActorRed : MenuScreenDialogueActor
    {
    }

    public bool disableAnimatedScaling = false;
    public float _springScaleValueModify;

    public bool isActive;
    public bool isCutIn;
    public bool forceSortBehind;
    public StandingSprite standingSprite;
    public Reaction currentReaction;
    public Sprite[] emotionSprites;
    public float offscreenDistance = 1500f;
    public Vector3 _onscreenPosition;
    public int _defaultSiblingIndex;

    public void Configure()
    {
        _onscreenPosition = transform.localPosition;
        _defaultSiblingIndex = transform.GetSiblingIndex();
    }

    public void SetFlipOn(bool flipOn)
    {
        _isFlipped = flipOn;
        _isUsingFlipReactionCurrently = flipOn;
    }

    public void StopEmotes()
    {
        emoteFX.StopEmoteFX();
    }

    // Plays the animation of the reaction mode (TALK, REACTION, THINKING); a reaction may name
    // the reaction pose to show.
    public void PlayReactionEmote(Mode reaction, Mode mode = Mode.Speaker, string reactionID = null)
    {
        if (reactionID != null && standingSprite != null && standingSprite.reaction != null)
        {
            Reaction found = standingSprite.FindReaction(reactionID);
            if (found != null)
            {
                currentReaction = found;
                ReactionSprite(false);
            }
        }
        PlayAnimation(reaction == Mode.Speaker ? "TALK" : reaction.ToString().ToUpperInvariant(), false);
    }

    public void EmotionSprite(Emotion emotion)
    {
        int index = (int)emotion;
        if (emotionSprites != null && index < emotionSprites.Length && emotionSprites[index] != null)
            SwapPortrait(emotionSprites[index]);
    }

    public void ReactionSprite(bool instantly)
    {
        if (currentReaction != null && currentReaction.sprite != null)
            SwapPortrait(currentReaction.sprite);
        if (instantly)
            _updatedThisFrame = true;
    }

    public void HideCutIn(bool instantly)
    {
        isCutIn = false;
    }

    public void HideActor()
    {
        isActive = false;
        SetMode(Mode.Hidden, true);
    }

    // The actor moves to the other side of the stage; it keeps the outfit variation it wears.
    public VariationData SwitchedToOtherSide(bool toRight, VariationData variation)
    {
        isLeftActor = !toRight;
        return variation;
    }

    public void StartRoutine()
    {
        SetMode(Mode.Speaker, false);
    }

    public void StopRoutine()
    {
        SetMode(Mode.Listener, false);
    }

    public void SetOffscreenLeft()
    {
        transform.localPosition = _onscreenPosition + new Vector3(-offscreenDistance, 0f, 0f);
    }

    public void SetOffscreenLeftBottom()
    {
        transform.localPosition = _onscreenPosition + new Vector3(-offscreenDistance, -offscreenDistance, 0f);
    }

    public void SetOffscreenRight()
    {
        transform.localPosition = _onscreenPosition + new Vector3(offscreenDistance, 0f, 0f);
    }

    public void SetOffscreenRightBottom()
    {
        transform.localPosition = _onscreenPosition + new Vector3(offscreenDistance, -offscreenDistance, 0f);
    }

    public void SetOnscreen()
    {
        transform.localPosition = _onscreenPosition;
    }

    public void ResetSortOrder()
    {
        transform.SetSiblingIndex(_defaultSiblingIndex);
    }

    // Loads the actor's standing sprite of the given outfit from the folder and fades it in; its portraits by
    // emotion are the ones the slot's emotes show.
    public IEnumerator RoutineStart(string actorID, string folder, string variationType, bool isLeft)
    {
        _currentActorID = actorID;
        emotionSprites = ActorData.ByName(actorID)._sprites;
        isLeftActor = isLeft;
        isActive = true;
        Sprite sprite = CatalogSwitchboard.DynamicRequest<Sprite>(actorID, folder, variationType);
        if (sprite != null)
            SwapPortrait(sprite);
        yield return FadeInActor();
    }
}
