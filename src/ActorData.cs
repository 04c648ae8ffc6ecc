/*
 * Per-character asset bundling what is kept about one actor. It holds names and colours, portrait
 * sprites with their offsets and scales, emotion portraits, relationship and gift settings, and
 * effect colours and sprites. GetSpriteForEmotion turns an Emotion plus a flip flag into a Sprite.
 * MemoryFragmentsToCompleteSet exposes a read-only count next to a serialized field of almost the
 * same name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Schema;

/// <summary>
/// Adds an entry at this path to the Create asset menu and names new files actordata.asset by
/// default.
/// </summary>
[CreateAssetMenu(fileName = "actordata.asset", menuName = "Alice/Actor Data")]
public class ActorData : ScriptableObject
{
    public string ID;
    public string displayName;  // Displayed in the dialogue box
    public string unidentifiedName;
    public string talkToKey; // used in the 'Talk to X' prompts, shouldn't use underscores

    public Color displayNameColor;  // Color of the actor/their dialogue box

    // The character's sprite that faces towards the center during the dialogue box intro tweens.
    public Sprite fullBodyIdlePose;
    public string characterDescription; // Displayed at the start of each talk (hold for a few seconds), and in collectibles
    public Vector3 characterIntroPortraitPosition;
    public float characterIntroPortraitScale;

    public Sprite portrait;
    public Sprite portraitFlipped;

    /// <summary>
    /// None is the first member and equals 0, so a new asset's portraitSide starts as None.
    /// </summary>
    public enum DefaultSide
    {
        None,
        Left,
        Right
    }
    public DefaultSide portraitSide;

    public Vector2 buttonPortraitPivot;
    public float buttonPortraitScale;

    public List<PortraitData> emotionalPortraits; // This is what you see on the right side by default in the dialogue box
    public Vector3 emotionalPortraitCutInOffset; // This offset is applied to all cut in animations, and it is not lerped between emotions
    public MenuScreenDialogueCutInMask cutInMaskGraphics;
    public Vector3 actorSpriteHeadPosition;

    /// <summary>
    /// Header and Tooltip only change how the inspector shows relationshipMax; they have no effect
    /// at runtime.
    /// </summary>
    [Header("Relationship")]
    [Tooltip("This is for relationship conversations. If their stat is equal or greater, you receive their convo.")]
    public int relationshipMax;
    public Sprite relationshipPortrait; // The character's miniature, small image for the karma values
    public float relationshipPortraitScale;
    public Vector3 relationshipPortraitPosition;

    public Sprite actorCardThumbnail; // The character's thumbnail for their card
    public float actorCardPortraitScale;
    public Vector3 actorCardPortraitPosition;
    public bool overrideCardBGColor;
    public Color actorCardBGColorOverride;

    public string relationshipConversationID; // Ink ID for that character's relationship convo (if they have one)
    public RelationshipData relationshipData; // Pointer to the level xps, and rewards (such as side quests)
    public Sprite relationshipGift;
    public PlayerCardData giftCard;
    public CollectibleGiftBoxColor giftBoxColor;
    public string sidequestCompleteConversationID;
    public Sprite chibiSprite;

    public int memoryFragmentsToCompleteSet;
    public string sidequestMissionID;
    /// <summary>
    /// ColorUsage(false, true) hides the alpha channel and opens the HDR picker, so these colours
    /// can go above 1 per channel.
    /// </summary>
    [ColorUsage(false, true)]
    public Color portalNoiseColor;
    [ColorUsage(false, true)]
    public Color portalCubemapColor;
    [ColorUsage(false, true)]
    public Color insightBallColor;
    /// <summary>
    /// Unlike the three colours above it, this one has no ColorUsage attribute, so it is an
    /// ordinary colour with alpha and no HDR range.
    /// </summary>
    public Color insightCrystalColor;
    public Sprite insightBallSprite;
    public Sprite insightBallLargeSprite;

    /// <summary>
    /// The flipped flag parallels the portrait and portraitFlipped pair above.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Sprite GetSpriteForEmotion(Emotion newEmotion, bool flipped)
    {
        throw null;
    }


    /// <summary>
    /// Differs from the memoryFragmentsToCompleteSet field only in letter case. C# treats the two
    /// as separate members, and this property has no setter.
    /// </summary>
    public int MemoryFragmentsToCompleteSet {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
            throw null;
        }
    }

}
