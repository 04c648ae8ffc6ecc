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

    // Insight: actors of the insight kind colour the insight effects; _rememberLinkID names the actor
    // whose insight a debug actor stands for.
    public ActorType actorType;
    public string _rememberLinkID;
    public InsightParticleData particleDataSO;

    // The relationship side the actor belongs to: 0 red, 1 yellow, 2 violet.
    public int selectionType;

    public const string QUEST_VARIABLE_PREFIX = "QUESTS_";

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ActorType GetActorType() => actorType;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsInsightDataValid() => insightBallColor != Color.clear || insightCrystalColor != Color.clear;

    // The insight colours (portal noise, portal cubemap, ball, crystal, the actor's own, ball) as 0-255 RGB.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<Vector3Int> GetInsightVector3IntColors()
    {
        var colors = new List<Vector3Int>();
        foreach (Color c in new[] { portalNoiseColor, portalCubemapColor, insightBallColor, insightCrystalColor, displayNameColor, insightBallColor })
            colors.Add(new Vector3Int(Mathf.RoundToInt(c.r * 255f), Mathf.RoundToInt(c.g * 255f), Mathf.RoundToInt(c.b * 255f)));
        return colors;
    }

    // The loaded actor asset of that ID.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static ActorData GetActorData(string id)
    {
        foreach (ActorData a in Resources.FindObjectsOfTypeAll<ActorData>()) if (a.ID == id) return a;
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetSelectionType() => selectionType;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AssignActorThumbnail(UnityEngine.UI.Image image) => image.sprite = actorCardThumbnail;

    // The player has met the actor once the save keeps a relationship with them.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool HasMetActor() => GameDataManager.saveData != null && GameDataManager.saveData.relationships != null && GameDataManager.saveData.relationships.keys != null && GameDataManager.saveData.relationships.keys.Contains(ID);

    // The actor's completed quests, one bit each, as the hub variables keep them.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetActorQuestData()
    {
        return GameDataManager.hubVariables != null && GameDataManager.hubVariables.TryGetValue(QUEST_VARIABLE_PREFIX + ID, out int bits) ? bits : 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetNumCompletedQuests()
    {
        int count = 0;
        for (int bits = GetActorQuestData(); bits != 0; bits &= bits - 1) count++;
        return count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int GetCompletedQuestCount() => GetNumCompletedQuests();

    // The actor the player favours, and the relationship level reached with an actor: the level its
    // XP in the save's relationships gives.
    public ActorData _favouriteActor;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int RelationshipWith(ActorData actor) => actor == null ? 0 : RelationshipData.GetLevelForXP(GetRelationshipXP(actor.ID), actor.ID);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int GetRelationshipXP(string id)
    {
        var rel = GameDataManager.saveData?.relationships;
        int i = rel == null || rel.keys == null ? -1 : rel.keys.IndexOf(id);
        return i >= 0 && i < rel.values.Count && rel.values[i] != null ? rel.values[i].relationshipXP : 0;
    }

    // The same actor under the names the menus use.
    public string actorID { get => ID; set => ID = value; }
    public string _characterID => ID;
    public string actorName => ID;
    public string characterName => ID;
    public string displayName_loc => displayName;
    public string GetName() => displayName;
    public string title_key => displayName;
    public string description_loc => characterDescription;
    public Color backgroundColor => displayNameColor;
    public bool isPlayableActor;
    public MenuScreenDialogueCutInMask _dialogueMask => cutInMaskGraphics;
    public RelationshipData GetRelationship() => relationshipData;

    // The loaded actor asset of that ID.
    public static ActorData ByName(string id) => GetActorData(id);

    // Dialogue stage: portraits by emotion, the portrait per reaction, the cut-in anchor, the
    // portrait's origin, its side variant ("Left", "Right") and its standing and mouth sprite assets.
    public Sprite[] _sprites = new Sprite[0];

    [System.Serializable]
    public class ActorReaction
    {
        public string _reaction = "";
        public Sprite _portraitSprite;

        public static readonly ActorReaction Normal = new ActorReaction { _reaction = "Normal" };
        public static readonly ActorReaction Flipped = new ActorReaction { _reaction = "Flipped" };

        public static bool operator ==(ActorReaction a, ActorReaction b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a._reaction == b._reaction);
        public static bool operator !=(ActorReaction a, ActorReaction b) => !(a == b);
        public override bool Equals(object o) => o is ActorReaction r && this == r;
        public override int GetHashCode() => _reaction.GetHashCode();
    }

    public List<ActorReaction> _actorReactions = new List<ActorReaction>();
    public Transform _cutInPosition;
    public float _originX;
    public float _originY;
    public string variant = "";

    [System.Serializable]
    public class SpriteAssetRef
    {
        public string spriteAsset = "";
    }

    public SpriteAssetRef standingSprite = new SpriteAssetRef();
    public SpriteAssetRef mouthSprite = new SpriteAssetRef();

    // Map and relationship menus: whether only one expression shows, that expression's name, the
    // actor's sprites, the gift in hand, and the relationship level reached with the actor.
    public bool overrideSpriteExpressionOnly;
    public string spriteExpressionName = "";
    public TorvaBexIndexDatabase<Sprite> characterSprites = new TorvaBexIndexDatabase<Sprite>();
    public string relationshipGift_Current = "";

    public TorvaBexIndexDatabase<Sprite> GetCurrentCharacterSpriteDatabase() => characterSprites;

    // The renderer that draws the actor's face: the sprite renderer of its live object in the hub.
    public SpriteRenderer GetPreviewCharacterFaceRenderer() => actorInstance != null ? actorInstance.GetComponentInChildren<SpriteRenderer>() : null;

    // The portrait of the named emotion, else the default portrait.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Sprite GetPreviewCharacterFace(string expression = "")
    {
        if (!string.IsNullOrEmpty(expression) && emotionalPortraits != null)
            foreach (PortraitData p in emotionalPortraits)
                if (p != null && p.emotionRef.ToString().ToLower() == expression) return p.portraitSprite;
        return portrait;
    }

    [System.Serializable]
    public class RelationshipInfo
    {
        public int level;
    }

    public RelationshipInfo _relationshipInfo => new RelationshipInfo { level = RelationshipData.GetLevelForXP(GetRelationshipXP(ID), ID) };

    // XP that completes the given relationship level.
    public int GetMaxXP(int level) => RelationshipData.RELATIONSHIP_LEVELS[Mathf.Clamp(level + 1, 0, RelationshipData.RELATIONSHIP_LEVELS.Length - 1)];

    // The unlocks of every level reached so far.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<RelationshipUnlock> GetGainedUnlocks()
    {
        var unlocks = new List<RelationshipUnlock>();
        if (relationshipData == null || relationshipData.relationshipRewards == null) return unlocks;
        int level = _relationshipInfo.level;
        for (int i = 0; i < level && i < relationshipData.relationshipRewards.Count; i++)
            unlocks.Add(new RelationshipUnlock { relationshipRewards = new[] { relationshipData.relationshipRewards[i] } });
        return unlocks;
    }

    // Hub actions the actor brings to map areas, made on first use.
    [System.Serializable]
    public class ExtraHubData
    {
        public List<HubAction> hubActions = new List<HubAction>();
    }

    public ExtraHubData _extraHubData;

    public void CheckHubExtraData(object gameData)
    {
        if (_extraHubData == null) _extraHubData = new ExtraHubData();
    }

    // Map thumbnail: the default sprite and one per alert moment; the actor's live object in the
    // hub and whether it is showing an alert.
    [System.Serializable]
    public class Thumbnail
    {
        [System.Serializable]
        public class ExpressionsSprite
        {
            public Sprite sprite;
        }

        public Sprite sprite;
        public ExpressionsSprite[] _sprites = new ExpressionsSprite[0];

        public Sprite GetSprite() => sprite;
    }

    public Thumbnail thumbnail = new Thumbnail();
    [System.NonSerialized]
    public GameObject actorInstance;
    [System.NonSerialized]
    public bool isAlerting;

    // Portal look: hidden once its portal is used, and its second material.
    [System.NonSerialized]
    public bool disabled;
    public Material material2;
}
