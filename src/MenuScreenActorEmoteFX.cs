/*
 * Plays an actor's emote particle effects inside a holder that follows the actor's head. Start
 * configures every particle system to scale with the hierarchy, use a box shape and lose particles
 * outside the left or right collider from GameControllerBase, chosen by _isLeftActor; PlayEmoteFX
 * redoes that setup with the other collider when the actor's side changes. Effects play by turning
 * their GameObject off and on. SetEmoteFX records the active effect and maps the vein size values
 * onto the single vein effect, and StopEmoteFX deactivates every active particle system under the
 * holder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuScreenActorEmoteFX : MonoBehaviour
{
    public RectTransform holder;

    public enum EmoteFX
    {
        /// <summary>
        /// None plays nothing and makes IsEmoteFXActive return false.
        /// </summary>
        None = 0,

        Devastated = 10,
        Frustrated = 20,
        Nervous = 30,
        Sigh = 40,
        SurprisedMild = 50,
        SurprisedIntense = 60,
        Sweatdrop = 70,
        Vein = 80,

        Dagger = 90,
        Haha = 100,
        Hearts = 110,
        Beaming = 120,
        Glint = 130,
        Flirt = 140,
        Sparkle = 150,
        Ellipsis = 160,

        Question = 170,
        Panting = 180,
        Song = 190,
        Gloomy = 200,
        Defeated = 210,
        Sleepy = 220,
        AngrySteam = 230,
        Sick = 240,

        Blush = 250,
        Demon = 260,
        Holy = 270,
        // Sizes of the anime vein the dialogue tags ask for; they play the vein particles.
        Default = 280,
        Large = 290,
        Small = 300,
        LargeLeft = 310
    }

    /// <summary>
    /// One system per effect; Start sets up all 27, so each field must be assigned or the setup
    /// throws.
    /// </summary>
    public ParticleSystem P_Devastated;
    public ParticleSystem P_Frustrated;
    public ParticleSystem P_Nervous;
    public ParticleSystem P_Sigh;
    public ParticleSystem P_SurprisedMild;
    public ParticleSystem P_SurprisedIntense;
    public ParticleSystem P_Sweatdrop;
    public ParticleSystem P_Vein;
    public ParticleSystem P_Dagger;
    public ParticleSystem P_Haha;
    public ParticleSystem P_Hearts;
    public ParticleSystem P_Beaming;
    public ParticleSystem P_Glint;
    public ParticleSystem P_Flirt;
    public ParticleSystem P_Sparkle;
    public ParticleSystem P_Ellipsis;
    public ParticleSystem P_Question;
    public ParticleSystem P_Panting;
    public ParticleSystem P_Song;
    public ParticleSystem P_Gloomy;
    public ParticleSystem P_Defeated;
    public ParticleSystem P_Sleepy;
    public ParticleSystem P_AngrySteam;
    public ParticleSystem P_Sick;
    public ParticleSystem P_Blush;
    public ParticleSystem P_Demon;
    public ParticleSystem P_Holy;

    /// <summary>
    /// Chooses leftRes or rightRes as the trigger collider; PlayEmoteFX compares it with the
    /// requested side to tell when setup must be redone.
    /// </summary>
    public bool _isLeftActor;

    public void Start()
    {
        SetupParticles(P_Devastated);
        SetupParticles(P_Frustrated);
        SetupParticles(P_Nervous);
        SetupParticles(P_Sigh);
        SetupParticles(P_SurprisedMild);
        SetupParticles(P_SurprisedIntense);
        SetupParticles(P_Sweatdrop);
        SetupParticles(P_Vein);
        SetupParticles(P_Dagger);
        SetupParticles(P_Haha);
        SetupParticles(P_Hearts);
        SetupParticles(P_Beaming);
        SetupParticles(P_Glint);
        SetupParticles(P_Flirt);
        SetupParticles(P_Sparkle);
        SetupParticles(P_Ellipsis);
        SetupParticles(P_Question);
        SetupParticles(P_Panting);
        SetupParticles(P_Song);
        SetupParticles(P_Gloomy);
        SetupParticles(P_Defeated);
        SetupParticles(P_Sleepy);
        SetupParticles(P_AngrySteam);
        SetupParticles(P_Sick);
        SetupParticles(P_Blush);
        SetupParticles(P_Demon);
        SetupParticles(P_Holy);
    }

    public void SetupParticles(ParticleSystem p)
    {
        var main = p.main;
        // Hierarchy scaling lets the holder scale set in UpdateEmoteFX resize the effects.
        main.scalingMode = ParticleSystemScalingMode.Hierarchy;

        var trigger = p.trigger;
        trigger.enabled = true;
        // Slot 0 is overwritten on each call, so switching sides replaces the collider rather than
        // adding a second one.
        trigger.SetCollider(0, _isLeftActor ? GameControllerBase.Instance.leftRes : GameControllerBase.Instance.rightRes);

        // Particles inside the collider are left alone and those outside it are killed, clipping
        // each effect to that collider.
        trigger.colliderQueryMode = ParticleSystemColliderQueryMode.All;
        trigger.inside = ParticleSystemOverlapAction.Ignore;
        trigger.outside = ParticleSystemOverlapAction.Kill;

        var shape = p.shape;
        shape.shapeType = ParticleSystemShapeType.Box;
    }

    public void PlayParticles(ParticleSystem p)
    {
        // Effects play only through this off-on toggle of their GameObject.
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
    }

    public void PlayEmoteFX(EmoteFX newFX, bool isLeftActor)
    {
        // The side check comes before playing, so the effect already uses the new collider.
        if(_isLeftActor != isLeftActor)
        {
            _isLeftActor = isLeftActor;
            SetupParticles(P_Devastated);
            SetupParticles(P_Frustrated);
            SetupParticles(P_Nervous);
            SetupParticles(P_Sigh);
            SetupParticles(P_SurprisedMild);
            SetupParticles(P_SurprisedIntense);
            SetupParticles(P_Sweatdrop);
            SetupParticles(P_Vein);
            SetupParticles(P_Dagger);
            SetupParticles(P_Haha);
            SetupParticles(P_Hearts);
            SetupParticles(P_Beaming);
            SetupParticles(P_Glint);
            SetupParticles(P_Flirt);
            SetupParticles(P_Sparkle);
            SetupParticles(P_Ellipsis);
            SetupParticles(P_Question);
            SetupParticles(P_Panting);
            SetupParticles(P_Song);
            SetupParticles(P_Gloomy);
            SetupParticles(P_Defeated);
            SetupParticles(P_Sleepy);
            SetupParticles(P_AngrySteam);
            SetupParticles(P_Sick);
            SetupParticles(P_Blush);
            SetupParticles(P_Demon);
            SetupParticles(P_Holy);
        }

        // Values with no case, including the vein sizes when passed here directly, play nothing.
        switch (newFX)
        {
            case EmoteFX.None:

                break;
            case EmoteFX.Devastated:
                PlayParticles(P_Devastated);

                break;
            case EmoteFX.Frustrated:
                PlayParticles(P_Frustrated);

                break;
            case EmoteFX.Nervous:
                PlayParticles(P_Nervous);

                break;
            case EmoteFX.Sigh:
                PlayParticles(P_Sigh);

                break;
            case EmoteFX.SurprisedMild:
                PlayParticles(P_SurprisedMild);

                break;
            case EmoteFX.SurprisedIntense:
                PlayParticles(P_SurprisedIntense);

                break;
            case EmoteFX.Sweatdrop:
                PlayParticles(P_Sweatdrop);

                break;
            case EmoteFX.Vein:
                PlayParticles(P_Vein);

                break;
            case EmoteFX.Dagger:
                PlayParticles(P_Dagger);

                break;
            case EmoteFX.Haha:
                PlayParticles(P_Haha);

                break;
            case EmoteFX.Hearts:
                PlayParticles(P_Hearts);

                break;
            case EmoteFX.Beaming:
                PlayParticles(P_Beaming);

                break;
            case EmoteFX.Glint:
                PlayParticles(P_Glint);

                break;
            case EmoteFX.Flirt:
                PlayParticles(P_Flirt);

                break;
            case EmoteFX.Sparkle:
                PlayParticles(P_Sparkle);

                break;
            case EmoteFX.Ellipsis:
                PlayParticles(P_Ellipsis);

                break;

            case EmoteFX.Question:
                PlayParticles(P_Question);

                break;
            case EmoteFX.Panting:
                PlayParticles(P_Panting);

                break;
            case EmoteFX.Song:
                PlayParticles(P_Song);

                break;
            case EmoteFX.Gloomy:
                PlayParticles(P_Gloomy);

                break;
            case EmoteFX.Defeated:
                PlayParticles(P_Defeated);

                break;
            case EmoteFX.Sleepy:
                PlayParticles(P_Sleepy);

                break;
            case EmoteFX.AngrySteam:
                PlayParticles(P_AngrySteam);

                break;
            case EmoteFX.Sick:
                PlayParticles(P_Sick);

                break;   
            
            case EmoteFX.Blush:
                PlayParticles(P_Blush);

                break; 
            case EmoteFX.Demon:
                PlayParticles(P_Demon);

                break;
            case EmoteFX.Holy:
                PlayParticles(P_Holy);
                break;
        }
    }

    public void SetHeadPosition(Vector3 headPosition)
    {
        // headPosition is in the parent's local space and becomes a world position; a later
        // UpdateEmoteFX overwrites it with localPosition.
        holder.position = holder.parent.TransformPoint(headPosition);
    }

    // Dialogue tags naming the anime vein variants (compared in lower case).
    public const string ANIME_VEIN = "anime_vein";
    public const string ANIME_VEIN_LARGE = "anime_vein_large";
    public const string ANIME_VEIN_SMALL = "anime_vein_small";
    public const string ANIME_VEIN_LARGE_LEFT = "anime_vein_large_left";

    // Scale and position the actor gives the effects; UpdateEmoteFX applies them to the holder.
    public float localScale = 1f;
    public Vector3 localPosition;
    public bool _useSpecificEmoteScale;
    /// <summary>
    /// The last effect asked for, kept as given even for vein sizes that play the plain vein;
    /// StopEmoteFX resets it to None.
    /// </summary>
    public EmoteFX _activeFX = EmoteFX.None;
    public MenuDialogueStage.EmoteActionData _currentEmote;

    public void SetEmoteFX(EmoteFX newFX)
    {
        SetEmoteFX(newFX, _isLeftActor);
    }

    public void SetEmoteFX(EmoteFX newFX, bool isLeftActor)
    {
        _activeFX = newFX;
        // Every value from Default upward plays the vein, e.g. Large (290) plays P_Vein while
        // _activeFX keeps Large.
        PlayEmoteFX(newFX >= EmoteFX.Default ? EmoteFX.Vein : newFX, isLeftActor);
    }

    public bool IsEmoteFXActive()
    {
        return _activeFX != EmoteFX.None;
    }

    public void StopEmoteFX()
    {
        _activeFX = EmoteFX.None;
        // GetComponentsInChildren without the include-inactive flag finds only active systems,
        // which covers every effect PlayParticles started.
        foreach (ParticleSystem p in holder.GetComponentsInChildren<ParticleSystem>())
        {
            p.gameObject.SetActive(false);
        }
    }

    public void UpdateEmoteFX()
    {
        // Uniform scale, e.g. localScale 1.5 gives (1.5, 1.5, 1.5).
        holder.localScale = Vector3.one * localScale;
        holder.localPosition = localPosition;
    }

    // Keeps the actor's emote; the effects draw in front of the actor unless sorted behind.
    public void SetEmote(MenuDialogueStage.EmoteActionData emote, bool isSpeaker, bool forceSortBehind, bool instant)
    {
        // Only the stored emote and the sibling order change here; no effect starts.
        _currentEmote = emote;
        if (forceSortBehind)
            holder.SetAsFirstSibling();
        else
            holder.SetAsLastSibling();
    }
}
