/*
 * Drives one dialogue portrait on the stage. SetActor assigns a character, picks its reaction
 * sprite and starts DOTween tweens that slide the portrait in and squash and stretch it. Each
 * frame, Update turns the spring values into the portrait's local scale and alpha. While SetActor
 * runs, disableAnimatedScaling and isTransitioning keep that per-frame scaling off until its short
 * wait ends. SetMode and the fade coroutines only retarget or step the alpha and scale springs.
 * Left and right actors mirror each other through the sign of the x scale and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Global;
using UnityEngine.UI;
using DG.Tweening;

public partial class MenuScreenDialogueActor : MonoBehaviour
{
    public Image _actorImage;
    public Animator _actorAnimator;

    public SpringFloat _springAlpha;
    public SpringFloat _springScale;
    public SpringVector3 _springScaleExtra;

    /// <summary>
    /// Alpha and scale targets for non-speaking modes; SetMode and the fade and SetActor tweens
    /// read these instead of fixed numbers.
    /// </summary>
    public float _listenerAlpha;
    public float _listenerScale;
    public float _ignoredAlpha;
    public float _ignoredScale;

    public ActorData _actorData;
    public string _currentActorID;

    public bool _initialized = false;
    public bool isLeftActor = false;
    public bool _isFlipped = false;
    public bool _isUsingFlipReactionCurrently = false;

    public bool isTransitioning = false;
    
    public Vector3 _defaultScale;

    public enum Mode
    {
        Hidden,
        Speaker,
        Listener,
        Ignored,
        Reaction,
        Thinking,
        DarkNarrator,
        Narrator
    }

    public delegate void ActorSetCallback();

    public ActorData _ActorData { get { return _actorData; } }

    public bool IsFlipped { get { return _isFlipped; } }

    //Start dor setting the actor's initial state.
    public void Start()
    {
        emoteFX.StopEmoteFX();

        // A right-side actor is mirrored by a negative x scale; ResetActor restores this value.
        _defaultScale = isLeftActor ? new Vector3(1,1,1) : new Vector3(-1, 1, 1);
        
        gameObject.SetActive(false);
   }

    public string GetCurrentActorID() { return _currentActorID; }
    public void Update()
    {
        // SetActor raises this flag for its whole run, so the spring-driven scale does not fight
        // its tweens; the frame guard is cleared so the next normal update runs.
        if (disableAnimatedScaling)
        {
            _updatedThisFrame = false;
            return;
        }
        
        UpdateInternal();
    }

    public void UpdateInternal()
    {
        if (isTransitioning)
        {
            return;
        }
        
        // The flag alternates: a call that finds it set only clears it and returns, so a call
        // straight after one that ran does nothing.
        if (_updatedThisFrame)
        {
            _updatedThisFrame = false;
            return;
        }
        
        _updatedThisFrame = true;
        
        const float earlyBackSpringModTime = 0.33333334f;
        
        emoteFX.UpdateEmoteFX();
        
        // Width shrinks as _springScaleValueModify rises toward a third. With _springScaleExtra.x
        // at 1 and the modifier at 1/3 the factor is 1.1 - 1 = 0.1, giving 0.4 + 0.6*0.1*1.2 =
        // 0.472; with the modifier at 0 it is 0.4 + 0.6*1.1*1.2 = 1.192. Height is 0.4 + y*0.6, so
        // y = 1 gives 1.
        gameObject.transform.localScale = new Vector3(
            (isLeftActor ? 1f : -1f) * (0.4f + _springScaleExtra.x * 0.6f * (1.1f - Mathf.Min(_springScaleValueModify, earlyBackSpringModTime) / earlyBackSpringModTime) * 1.2f),
            
            0.4f + _springScaleExtra.y * 0.6f, 
            1f
        );
        
        // The alpha spring can overshoot below zero, so it is clamped before use.
        _actorImage.color = new Color(1f, 1f, 1f, Mathf.Max(0f, _springAlpha._value));
    }

    public IEnumerator FadeOutActor()
    {
        const float time = 0.25f;

        float startTime = Time.time;
        float startAlpha = _springAlpha._value;
        float startScale = _springScale._value;

        float endTime = startTime + time;

        while (Time.time < endTime)
        {
            float t = (Time.time - startTime) / time;

            // Cubic ease-out reversed: t runs from 1 down toward 0, so halfway through t = 1 -
            // 0.125 = 0.875 and alpha is still 87.5% of its start. The loop exits on time, so the
            // last frame's value is not forced to exactly 0.
            t = 1f - (t * t * t);

            _springAlpha.UpdateValue(Mathf.Lerp(0f, startAlpha, t));
            // Scale settles toward _ignoredScale rather than zero, so a faded actor keeps its
            // listener size.
            _springScale.UpdateValue(Mathf.Lerp(_ignoredScale, startScale, t));

            yield return null;
        }
    }

    public IEnumerator FadeInActor()
    {
        const float time = 0.25f;

        float startTime = Time.time;
        float startAlpha = _springAlpha._value;
        float startScale = _springScale._value;

        float endTime = startTime + time;

        while (Time.time < endTime)
        {
            float t = (Time.time - startTime) / time;

            t = 1f - (t * t * t);

            // Alpha rises from 0 toward 1 whatever the starting alpha was, while scale eases from
            // its start toward full size.
            _springAlpha.UpdateValue(1f - t);
            _springScale.UpdateValue(Mathf.Lerp(1f, startScale, t));

            yield return null;
        }
    }
    
    public void ResetActor()
    {
        gameObject.transform.localScale = _defaultScale;
                
        // Both scale-extra axes return to 1 and alpha to 0, so the next SetActor starts from a
        // neutral, invisible portrait.
        _springScaleExtra._x.SetValue(new Vector2(1, 0));
        _springScaleExtra._y.SetValue(new Vector2(1, 0));
        _springScale.SetValue(new Vector2(1f, 0f));
        _springAlpha.SetValue(new Vector2(0f, 0f));

        // Clearing the ID and data marks the slot as free; _initialized goes false with them.
        _currentActorID = "";
        _actorData = null;
        _initialized = false;
    }
    
    public IEnumerator SetActor(ActorData actor, Mode newMode, ActorSetCallback callback = null, bool forceSortBehind = false, string playReactionInstantly = "", MenuDialogueStage.EmoteActionData emoteInstantly = null)
    {
        disableAnimatedScaling = true;
        
        isTransitioning = true;

        _currentActorID = actor._characterID;
        _actorData = actor;
        
        _initialized = true;
        
        // Stops any running position tween for this character, so a new entrance does not compete
        // with a previous one.
        DOTween.Kill($"{_currentActorID}Position");

        if (newMode == Mode.Hidden)
        {
            // ResetActor wipes the ID and data just assigned above, so a hidden actor ends with no
            // character.
            ResetActor();
            
            callback?.Invoke();
        }
        else
        {
            bool alreadyActive = gameObject.activeInHierarchy;

            float sizeScale = 1f;

            emoteFX.StopEmoteFX();
            emoteFX.localScale = 1f * sizeScale;
            
            gameObject.SetActive(true);
            
            _actorData = actor;
            
            ActorData.ActorReaction reaction;

            // Only the string "true" gives the flipped reaction; empty or unparsable text falls
            // back to Normal.
            if (playReactionInstantly != "")
            {
                if (bool.TryParse(playReactionInstantly, out var result))
                {
                    reaction = result ? ActorData.ActorReaction.Flipped : ActorData.ActorReaction.Normal;
                }
                else
                {
                    reaction = ActorData.ActorReaction.Normal;
                }
            }
            else
            {
                reaction = ActorData.ActorReaction.Normal;
            }
            
            if (!alreadyActive)
            {
                // A portrait that was not already shown pops in from zero scale.
                gameObject.transform.localScale = Vector3.zero;
            }

            _actorImage.sprite = actor._actorReactions.Find(r => r == reaction)?._portraitSprite;

            float aspectRatioFix = actor._characterID == Hub.CharacterID.REI ? 1.22f : 1f;

            float scale = 1f;

            emoteFX.localScale = scale * sizeScale;

            float defaultPos = 0f;

            // Horizontal origin is negated for the left side, so one origin value serves both
            // sides.
            Vector3 endPos = new (defaultPos + (isLeftActor ? -actor._originX : actor._originX) * sizeScale, actor._originY, 0f);

            Vector3 endScale = (Vector3.one) * (newMode == Mode.Speaker ? 1f : 0.89f);

            const float earlyBackSpringModTime = 0.33333334f;

            if (newMode == Mode.Speaker)
            {
                // A speaker leaves the transition state at once, so UpdateInternal may drive it
                // before the end wait.
                isTransitioning = false;

                gameObject.transform.localScale = endScale;

                emoteFX.localPosition = new Vector3(0, emoteFX._useSpecificEmoteScale ? 0 : 30, 0);
            }
            else
            {
                emoteFX.localScale = 1f;
                emoteFX.localPosition = new Vector3(0, 0, 0);
            }

            MenuDialogueStage.EmoteActionData setEmote = emoteInstantly ?? MenuDialogueStage.EmoteActionData.DefaultEmote;

            float cachedBlend = _springScaleExtra.GetValue().x;

            // For speakers this replaces the earlier per-character value, so only the non-speaker
            // path keeps it.
            if (newMode == Mode.Speaker)
            {
                aspectRatioFix = actor._characterID == Hub.CharacterID.KITTY ? 0.95f : 1f;
            }

            // Moves the blend halfway toward 1 over 0.125 s: from 0.6 it ends at 1 - 0.4*0.5 =
            // 0.8. Unless an emote FX is playing, x then snaps to 1.
            DOVirtual.Float(cachedBlend, 1f - ((1f - cachedBlend) * 0.5f), 7.5f / 60f, value =>
            {
                _springScaleExtra.SetValue(new Vector3(value, 0f, 0f));
                _springScaleExtra.SetTarget(new Vector3(value, 0f, 0f));

                aspectRatioFix = Mathf.Lerp(aspectRatioFix, 1f, value);
            })
            .OnComplete(() =>
            {
                if (!emoteFX.IsEmoteFXActive())
                {
                    _springScaleExtra.SetValue(new Vector2(1f, 0f));
                }
            });

            float cachedScale = _springScaleValueModify;
            
            // One frame later the modifier drops to a third of its value over 10/60 s (1/3 becomes
            // about 0.111), widening the portrait in UpdateInternal, then snaps back to 1/3.
            DOVirtual.DelayedCall(1f / 60f, () => DOVirtual.Float(cachedScale, cachedScale * (1f - (1f - earlyBackSpringModTime)), 10f / 60f, value =>
                    {
                        _springScaleValueModify = value;
                    })
                    .OnComplete(() =>
                    {
                        _springScaleValueModify = earlyBackSpringModTime;
                    }));
            
            // A quick vertical stretch from 0 to aspectRatioFix; each step starts a nested tween
            // up to at most 1/0.75 ≈ 1.33 and back to 1, giving a bounce.
            DOVirtual.Float(0f, aspectRatioFix, 3f / 60f, value =>
            {
                _springScaleExtra.SetValue(new Vector3(1f, value, 0f));
                _springScaleExtra.SetTarget(new Vector3(1f, value, 0f));
                
                DOVirtual.Float(1f, Mathf.Lerp(1f, 1f / 0.75f, value), 7.5f / 60f, value =>
                {
                    _springScaleExtra.SetValue(new Vector3(1f, value, 0f));
                    _springScaleExtra.SetTarget(new Vector3(1f, value, 0f));
                })
                .OnComplete(() =>
                    {
                        DOVirtual.Float(value, 1f, 6.5f / 60f, value =>
                        {
                            _springScaleExtra.SetValue(new Vector3(1f, value, 0f));
                            _springScaleExtra.SetTarget(new Vector3(1f, value, 0f));
                        });
                    });
            });

            // The target lies 790 units below endPos; the x term is zero, so mirroring leaves it
            // unchanged. OutBack with overshoot 2.1 over 20/60 s gives a springy arrival.
            gameObject.transform.ShiftPositions(DOTween.To(() => gameObject.transform.localPosition, x => gameObject.transform.localPosition = x, new Vector3(0f, -790f, 0).Apply(a => a.x *= (isLeftActor ? -1f : 1f)) + endPos, 20f / 60f).SetEase(Ease.OutBack, overshoot:2.1f), 0f)
                .LateAddComplete(() =>
                {
                    if (!isLeftActor)
                    {
                        // After the move, a right-side actor is held at x ≥ 500 so it stays on its
                        // half.
                        gameObject.transform.localPosition = new Vector3(Mathf.Max(500f, gameObject.transform.localPosition.x), endPos.y, endPos.z);
                    }
                });
            
            emoteFX.SetEmote(setEmote, newMode == Mode.Speaker, forceSortBehind, playReactionInstantly != "");
            
            #region Tween
            
            switch (newMode)
            {
                case Mode.Speaker:
                    // Speaker scale lies between _ignoredScale and 1 by the blend: ignored 0.8
                    // with blend 0.5 gives 0.9. Other modes use 1 - 0.05*blend, so blend 1 gives
                    // 0.95.
                    _springScale.SetValue(new Vector2(_ignoredScale + (1f - _ignoredScale) * cachedBlend, _springScale._valueV));
                    _springScale.SetTarget(_ignoredScale + (1f - _ignoredScale) * cachedBlend);
                    _isUsingFlipReactionCurrently = false;
                    break;

                default:

                    _springScale.SetValue(new Vector2(1f - (1f - 0.95f) * cachedBlend, _springScale._valueV));
                    _springScale.SetTarget(1f - (1f - 0.95f) * cachedBlend);
                    _isUsingFlipReactionCurrently = false;
                    break;
            }

            if (newMode != Mode.Hidden)
            {
                SetFlipOn(bool.TryParse(playReactionInstantly, out var flipOn) && flipOn);
            }
            
            #endregion

            callback?.Invoke();

            // Both branches wait 2.5/60 s before the portrait leaves the transition state.
            yield return new WaitForSeconds(alreadyActive ? 2.5f / 60f : 2.5f / 60f);

            isTransitioning = false;
        }
        
        disableAnimatedScaling = false;
    }

    public void PlayEmoteFX(MenuScreenActorEmoteFX.EmoteFX emoteFXType)
    {
        emoteFX.SetEmoteFX(emoteFXType);
    }
    
    public void PlayAnimation(string triggerID,bool instantly)
    {
        _actorAnimator.SetTrigger(triggerID);
        
        if (instantly)
        {
            // Evaluating at once applies the trigger this frame; disabling the animator then
            // freezes that pose until StopAnimation.
            _actorAnimator.Update(0f);
            _actorAnimator.enabled = false;
        }
    }

    public void StopAnimation(bool immediate = false)
    {
        _actorAnimator.enabled = true;
        
        if (immediate)
        {
            _actorAnimator.Update(0f);
        }
    }

    public void SwapPortrait(Sprite newPortraitSprite)
    {
        _actorImage.sprite = newPortraitSprite;
    }
    
    public void SetMode(Mode newMode, bool force)
    {
        switch (newMode)
        {
            case Mode.Speaker:
                // Reapplies the spring's current state, so a mode change only moves the target;
                // Hidden leaves the target unchanged.
                _springAlpha.SetValue(_springAlpha._valueV);
                _springAlpha.SetTarget(1f);
                break;

            case Mode.Listener:
                _springAlpha.SetValue(_springAlpha._valueV);
                _springAlpha.SetTarget(_listenerAlpha);
                break;

            case Mode.Ignored:
                _springAlpha.SetValue(_springAlpha._valueV);
                _springAlpha.SetTarget(_ignoredAlpha);
                break;
        }

        // Forcing jumps alpha straight to the new target with no spring motion.
        if (force)
        {
            _springAlpha.SetValue(_springAlpha.GetTarget());
        }
    }

    /// <summary>
    /// Only stored here; SetMode does not check it.
    /// </summary>
    public bool _modeLocked = false;
    
    public void SetModeLocked(bool newLock)
    {
        _modeLocked = newLock;
    }

    public MenuScreenActorEmoteFX emoteFX;
    
    public bool _updatedThisFrame = false;
}
