/*
 * Presents a newly received item or player card. ShowcaseItem and ShowcaseCard fill the header and
 * description, preferring localized text, then call SetShowcase to enable the animator and prepare
 * the card, item or insight ball visuals. If the object is still inactive in the hierarchy, the
 * type is stored in _pendingShowcase and OnEnable starts a coroutine that applies it one frame
 * later. While visible, Update turns joystick, touch and mouse input into a swing amount that
 * JigglyBind applies as a rotation of the showcase parent. The Done button reloads the inventory
 * and then either runs the caller's callback or returns to the Home screen.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenItemShowcase : MenuScreen
{
    /// <summary>
    /// This nested enum hides the global ItemType inside the class, so item categories have to be
    /// written as global::ItemType.
    /// </summary>
    public enum ItemType
    {
        None,
        Card,
        ItemData,
        InsightBall,
        InsightBallEmpty,
        InsightBallLarge
    }

    public const string LOC_STRING_GIFT_HAS_NOT_MET_CHARACTER = "Interface/GIFT_UNKNOWN_DESC";
    public const float TIME_BEFORE_DONE_BUTTON = 1.25f;

    public TextMeshProUGUI headerText;
    public TorvaBexLocalizedText headerText_Localized;
    public TextMeshProUGUI descriptionText;
    public TorvaBexLocalizedText descriptionText_Localized;
    public GameObject itemShowcaseParent;
    public Texture2D defaultCardBGTex;
    public UICard cardUI;
    public RawImage renderTextureImage;
    public Image itemImage;

    public InsightBallFX insightBall;
    public InsightBallFX insightBallEmpty;
    public InsightBallFX insightBallLarge;

    public Button doneButton;
    public GraphicRaycaster raycaster;

    public Animator animatorRef;

    public System.Action _onCompleteCallback;
    public Coroutine _showcaseRoutine;
    /// <summary>
    /// The showcase type waiting for the object to become active; None means nothing is queued.
    /// </summary>
    private ItemType _pendingShowcase = ItemType.None;
    public MenuPlayer _player;

    // State of the showcase's jiggle: how far the item may swing, and the input that drives it.
    public float amplifyOffsetMax = 30f;
    public float amplifyOffsetMaxA = 30f;
    public float amplifyOffsetMaxB = 30f;
    public float angulerFadeTransition;
    public float ampFadeTransition;
    public float ampEaseAux;
    public float aJoyMagValue;
    /// <summary>
    /// A peak-hold pair: the highest recent stick magnitude, decaying over time, which Update falls
    /// back on when input drops.
    /// </summary>
    public float aJoyMagValueCache;
    public float aJoyMagValueCache2;
    public float lastCaptureJoyMag;
    /// <summary>
    /// Frames left in which the swing is held at 0.25 after mouse mode turns on; each new start
    /// resets it to aWatchOutCountMax.
    /// </summary>
    public int aWatchOutCount;
    public int aWatchOutCountMax = 30;
    public Vector2 aCaptureJoystickR;
    public Vector2 aCaptureJoystickL;
    public Vector2 aCaptureMouseMove;
    public bool aCaptureMouse;
    public bool aTouch;
    public bool _lastMouseInfo;
    /// <summary>
    /// When set, Update stops reading input and the Done button ignores presses.
    /// </summary>
    public bool _hasLostFocus;

    // Swings the shown item on its parent by the given amount (0 to 1) of the allowed offsets.
    public void JigglyBind(float amplify, bool instant)
    {
        // Unscaled time keeps the swing moving while the game's time scale is paused. Example:
        // with amplify 0.25 and all offsets at 30, X and Y swing up to 7.5 degrees and Z up to
        // 1.875.
        float t = Time.unscaledTime;
        itemShowcaseParent.transform.localRotation = Quaternion.Euler(
            Mathf.Sin(t * 5f) * amplifyOffsetMaxA * amplify,
            Mathf.Sin(t * 7f) * amplifyOffsetMaxB * amplify,
            Mathf.Sin(t * 3f) * amplifyOffsetMax * amplify * 0.25f);
    }

    public void Start()
    {
        
    }

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        // Restores the default swing limits, 30 for this screen and 10 for the card; Update
        // compares against exactly these values.
        amplifyOffsetMax = 30f;
        amplifyOffsetMaxA = 30f;
        amplifyOffsetMaxB = 30f;

        if (cardUI != null)
        {
            cardUI.amplifyOffsetMax = 10f;
            cardUI.amplifyOffsetMaxA = 10f;
            cardUI.amplifyOffsetMaxB = 10f;
        }

        // The animator stays off until SetShowcase turns it on.
        animatorRef.enabled = false;
    }

    public void OnEnable()
    {
        animatorRef.enabled = false;

        // Replays a showcase that was requested while the object was inactive, one frame after
        // enabling.
        if (_pendingShowcase != ItemType.None)
            StartCoroutine(ShowcaseRoutine(_pendingShowcase));
    }

    public void OnDisable()
    {
        animatorRef.enabled = false;

        if(_showcaseRoutine != null)
            StopCoroutine(_showcaseRoutine);
    }

    public void ShowcaseItem(ItemData newItem, System.Action onComplete = null)
    {
        _pendingShowcase = ItemType.None;
        // Clearing the queue before activating means the OnEnable this triggers finds nothing
        // queued.
        gameObject.SetActive(true);

        // The first player card is selected for the showcase visuals, so _playerCards must not be
        // empty.
        _player.SetSelectedCard(DataManager.instance._playerCards[0]);
        headerText.text = newItem._name;
        descriptionText.text = newItem._description;
        itemImage.sprite = newItem._sprite;
        insightBall.ballIndex = newItem._insightBallID;

        if (newItem._icon != null)
            itemImage.sprite = newItem._icon;

        if(headerText_Localized != null)
        {
            headerText_Localized.ResetTerms();

            // Keys use the asset's object name, not the display _name; an asset named Apple, for
            // instance, looks up Gifts/Apple_NAME.
            headerText_Localized.localizationKey = "Gifts/" + newItem.name + "_NAME";
            headerText_Localized.AddTerm(headerText_Localized.localizationKey);

            headerText_Localized.Setup();

            headerText.text = headerText_Localized.GetBestMatchTranslation();
        }

        if (descriptionText_Localized != null)
        {
            descriptionText_Localized.ResetTerms();

            if (newItem._type == global::ItemType.InsightBall)
            {
                // The known-character text needs a shared level flagged to showcase its item after
                // completion, and the levelCharacters lookup needs an entry under that level's
                // name.
                if (SharedData.instance.sharedLevel && ((LevelData)SharedData.instance.sharedLevel)._showcaseItemAfterComplete &&
                    GameProgress.instance.gameStatus.levelCharacters[((LevelData)SharedData.instance.sharedLevel).name] != "<empty string>")
                {
                    // The first item owned for this gift names a character, and an actor with that
                    // same name supplies <Character_Name>; if either lookup fails, the
                    // unknown-character text is used.
                    string item = GameManager.Instance.GetFirstItemOwned(newItem);

                    CharacterData characterData = DataManager.instance._characterData.Find(x => x.name == item);
                    ActorData actor = null;

                    if(characterData != null)
                    {
                        actor = DataManager.instance._actorData.Find(x => x.name == characterData.name);
                    }

                    if(actor != null)
                    {
                        descriptionText_Localized.localizationKey = "Gifts/INSIGHT_BALL_DESC_KNOWN";

                        descriptionText_Localized.SetupWithRefPlaceholderPairs(new Placeholder[]
                        {
                            new Placeholder("<Character_Name>", actor.GetName()),
                            new Placeholder("<Gift_Name>", newItem.GetName())
                        });
                    }
                    else
                    {
                        descriptionText_Localized.localizationKey = "Gifts/INSIGHT_BALL_DESC_UNKNOWN";

                        descriptionText_Localized.SetupWithRefPlaceholderPairs(new Placeholder[]
                        {
                            new Placeholder("<Gift_Name>", newItem.GetName())
                        });
                    }
                }
                else
                {
                    descriptionText_Localized.localizationKey = "Gifts/INSIGHT_BALL_DESC_UNKNOWN";

                    descriptionText_Localized.SetupWithRefPlaceholderPairs(new Placeholder[]
                    {
                        new Placeholder("<Gift_Name>", newItem.GetName())
                    });
                }
            }
            else
            {
                descriptionText_Localized.localizationKey = "Gifts/" + newItem.name + "_DESC";
                descriptionText_Localized.AddTerm(descriptionText_Localized.localizationKey);

                descriptionText_Localized.Setup();
            }

            descriptionText.text = descriptionText_Localized.GetBestMatchTranslation();
        }


        Debug.Log(" ======= Should shine for: " + newItem);

        // SetActive(true) has already run, so this is false only when a parent is inactive; the
        // type is then queued for OnEnable.
        if (gameObject.activeInHierarchy)
            SetShowcase(MenuScreenItemShowcase.ItemType.ItemData);
        else
        {
            // usually we have to wait a frame
            _pendingShowcase = MenuScreenItemShowcase.ItemType.ItemData;
        }

        // Replaces any earlier callback; null makes Done go back to the Home screen.
        _onCompleteCallback = onComplete;
    }

    /// <summary>
    /// Same flow as ShowcaseItem but for a card; the localized text components are used without
    /// null checks, so both must be assigned.
    /// </summary>
    public void ShowcaseCard(PlayerCardData data, System.Action onComplete = null)
    {
        _pendingShowcase = ItemType.None;
        gameObject.SetActive(true);

        _player.SetSelectedCard(data);
        cardUI.currentCardIndex = DataManager.instance.GetPlayerCardIndex(data);
        UpdateShowcaseCardRenderTexture(data);

        headerText.text = data.cardName;
        headerText_Localized.ResetTerms();

        headerText_Localized.localizationKey = "Gifts/" + data.name + "_NAME";
        headerText_Localized.AddTerm(headerText_Localized.localizationKey);

        headerText_Localized.Setup();

        headerText.text = headerText_Localized.GetBestMatchTranslation();
        
        descriptionText.text = data.cardDescription;
        descriptionText_Localized.ResetTerms();

        descriptionText_Localized.localizationKey = "Gifts/" + data.name + "_DESC";
        descriptionText_Localized.AddTerm(descriptionText_Localized.localizationKey);

        descriptionText_Localized.Setup();

        descriptionText.text = descriptionText_Localized.GetBestMatchTranslation();

        Debug.Log(" ======= Should shine for: " + data);

        if (gameObject.activeInHierarchy)
            SetShowcase(MenuScreenItemShowcase.ItemType.Card);
        else
        {
            // usually we have to wait a frame

            _pendingShowcase = MenuScreenItemShowcase.ItemType.Card;
        }

        _onCompleteCallback = onComplete;
    }

    public void UpdateShowcaseCardRenderTexture(PlayerCardData data)
    {
        RenderTexture rt;

        // _renderTextureFront must be set; the back texture is optional.
        RenderTexture rtFront = data._renderTextureFront.GetRenderTexture();
        RenderTexture rtBack = (data._renderTextureBack != null) ? data._renderTextureBack.GetRenderTexture() : null;

        // pick render texture
        if (GameProgress.intro)
        {
            // During the intro the front texture is preferred, otherwise the back, and each falls
            // back to the other. Outside the intro with only a front texture, for example, the
            // front is used.
            if (rtFront == null)
                rt = rtBack;
            else
                rt = rtFront;
        }
        else
        {
            rt = rtBack;
            if (rtBack == null)
                rt = rtFront;
        }

        // With neither texture the default background is shown and the image's texture is left
        // unchanged.
        if (rt == null)
        {
            cardUI.renderTextureImage.gameObject.SetActive(false);
            cardUI.defaultBGImage.gameObject.SetActive(true);
            return;
        }
        else
        {
            cardUI.renderTextureImage.gameObject.SetActive(true);
            cardUI.defaultBGImage.gameObject.SetActive(false);
        }

        cardUI.renderTextureImage.texture = rt;
    }

    public void SetShowcase(ItemType type)
    {
        headerText.gameObject.SetActive(false);
        descriptionText.gameObject.SetActive(false);
        doneButton.interactable = true; // need this in case the Done button is hidden right after clicking Done from another screen
        animatorRef.enabled = true;
        // Clicks on this screen are blocked from here on; OnPressButtonDone also keeps the
        // raycaster off.
        raycaster.enabled = false;

        // Both card backgrounds start hidden; only the Card, InsightBall and InsightBallEmpty
        // branches may turn one on.
        cardUI.renderTextureImage.gameObject.SetActive(false);
        cardUI.defaultBGImage.gameObject.SetActive(false);

        insightBall._locked = false;
        insightBallEmpty._locked = false;

        insightBall.frontDot.enabled = true;
        insightBallEmpty.EnableDots(false);
        insightBallEmpty.bottomDot.enabled = false;

        if (type == ItemType.Card)
        {
            // Cards appear at full size at once, while the item and insight ball types start at
            // zero scale.
            itemShowcaseParent.transform.localScale = Vector3.one;
            RenderTexture rtFront = _player._selectedCard._renderTextureFront.GetRenderTexture();
            RenderTexture rtBack = (_player._selectedCard._renderTextureBack != null) ? _player._selectedCard._renderTextureBack.GetRenderTexture() : null;

            if (rtBack == null && rtFront == null)
            {
                cardUI.renderTextureImage.gameObject.SetActive(false);
                cardUI.defaultBGImage.gameObject.SetActive(true);
            }
            else
            {
                cardUI.renderTextureImage.gameObject.SetActive(true);
                cardUI.defaultBGImage.gameObject.SetActive(false);
            }
        }
        else if (type == ItemType.ItemData)
        {
            itemShowcaseParent.transform.localScale = Vector3.zero;
        }
        else if (type == ItemType.InsightBall)
        {
            itemShowcaseParent.transform.localScale = Vector3.zero;

            // This checks the texture assets themselves, not their render textures: with neither
            // asset, the default background is used and both balls shuffle their focus.
            if(_player._selectedCard._renderTextureFront == null && _player._selectedCard._renderTextureBack == null)
            {


                Debug.Log("~~~~~~~~ card front render tex is null, but gift is not empty !!!, setting default card bg an shuffle focus");

                cardUI.renderTextureImage.gameObject.SetActive(false);
                cardUI.defaultBGImage.gameObject.SetActive(true);
                cardUI.defaultBGTex = defaultCardBGTex;
                
                insightBall.ShuffleFocus();
                insightBallEmpty.ShuffleFocus();
            }
        }
        else if (type == ItemType.InsightBallEmpty)
        {
            itemShowcaseParent.transform.localScale = Vector3.zero;

            insightBall._locked = true;
            insightBallEmpty._locked = true;
            insightBall.focusIndex = insightBall.GetOppositeFocusIndex();

            insightBall.frontDot.enabled = false;
            insightBallEmpty.bottomDot.enabled = false;
            insightBallEmpty.EnableDots(false);

            // The scale was zeroed just above, so this passes and the glow fade image becomes
            // fully transparent.
            if (itemShowcaseParent.transform.localScale.x == 0)
                insightBallEmpty.glowFadeImage.color = new Color(0, 0, 0, 0);

            cardUI.renderTextureImage.gameObject.SetActive(false);
            cardUI.defaultBGImage.gameObject.SetActive(true);
            cardUI.defaultBGTex = defaultCardBGTex;
        }
        else if (type == ItemType.InsightBallLarge)
        {
            itemShowcaseParent.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Public form that waits one frame and then always shows the item layout.
    /// </summary>
    public IEnumerator ShowcaseRoutine()
    {
        yield return null;
        SetShowcase(ItemType.ItemData);
    }

    private IEnumerator ShowcaseRoutine(ItemType type)
    {
        yield return null;
        // The queue is cleared before SetShowcase, so a later enable does not replay it.
        _pendingShowcase = ItemType.None;
        SetShowcase(type);
    }

    public void Update()
    {
        // Input is read only while the screen is visible and has focus.
        if (_visible && !_hasLostFocus)
        {
            bool info = _lastMouseInfo;

            aCaptureJoystickR = InputManager.GetJoystickR();
            aCaptureJoystickL = InputManager.GetJoystickL();
            aCaptureMouseMove = InputManager.GetMouseDelta();
            aCaptureMouse = InputManager.GetMouseMode();

            _lastMouseInfo = InputManager.GetMouseMode();
            // Mouse mode turning on in this frame starts the watch-out period of aWatchOutCountMax
            // frames, 30 by default.
            if (aCaptureMouse && !info)
            {
                aWatchOutCount = aWatchOutCountMax;
            }

            aTouch = InputManager.GetTouch();

            float dStepAmplify;

            // Any stick or touch input pulls angulerFadeTransition down by 2 per second toward 0,
            // and ampFadeTransition follows as (1 − t)².
            if (aCaptureJoystickR.sqrMagnitude > 0 || aCaptureJoystickL.sqrMagnitude > 0 || aTouch)
            {
                if (angulerFadeTransition > 0)
                {
                    angulerFadeTransition -= Time.unscaledDeltaTime * 2f;
                    ampFadeTransition = Mathf.Pow(1f - angulerFadeTransition, 2f);

                    if (angulerFadeTransition < 0)
                    {
                        angulerFadeTransition = 0;
                        ampFadeTransition = 0;
                    }
                }
            }

            aJoyMagValue = Mathf.Clamp01(aCaptureJoystickR.magnitude + aCaptureJoystickL.magnitude);

            // Peak hold: a new maximum is stored, otherwise the held peak replaces the live value.
            // The peak then decays by 0.4 per second, so a full tilt of 1 released at once fades
            // to 0 over 2.5 seconds.
            if (aJoyMagValue > aJoyMagValueCache)
            {
                aJoyMagValueCache = aJoyMagValue;
                aJoyMagValueCache2 = aJoyMagValueCache;
            }
            else
            {
                aJoyMagValue = aJoyMagValueCache2;
            }

            if (aJoyMagValueCache > 0)
            {
                aJoyMagValueCache -= (Time.unscaledDeltaTime * 0.4f);
                aJoyMagValueCache2 = aJoyMagValueCache;
            }

            if (aCaptureMouse)
            {
                // In mouse mode the mouse delta drives the swing instead: a delta of 0.02 already
                // gives the full 1, and both peaks rise by the frame time, up to 1.
                aJoyMagValue = Mathf.Clamp01(aCaptureMouseMove.magnitude * 50f);
                float unscaledDeltaTime = Time.unscaledDeltaTime;

                aJoyMagValueCache = Mathf.Clamp01(aJoyMagValueCache + unscaledDeltaTime);
                aJoyMagValueCache2 = Mathf.Clamp01(aJoyMagValueCache2 + unscaledDeltaTime);
            }

            // Moves a fraction dt × 24 of the way toward the target and caps the result at 0.85.
            // At 60 frames per second that is 40% per frame, so from 0 toward 1 it gives 0.4, then
            // 0.64.
            dStepAmplify = Mathf.Clamp(dStepAmplify = Mathf.Lerp(lastCaptureJoyMag, aJoyMagValue, Time.unscaledDeltaTime * 24f), 0, 0.85f);
            lastCaptureJoyMag = dStepAmplify;

            // Below 1 the transition climbs by 1 per second and scales the swing by (1 − t)², so t
            // = 0.5 gives a quarter; once it reaches 1 no scaling applies. The unscaled value was
            // already kept in lastCaptureJoyMag.
            if (angulerFadeTransition < 1)
            {
                angulerFadeTransition += Time.unscaledDeltaTime * 1f;
                float adjustValue = Mathf.Clamp01(Mathf.Pow(1f - angulerFadeTransition, 2f));
                dStepAmplify *= adjustValue;
            }

            // With no stick, touch or mouse movement and the watch-out period over, the transition
            // decays the same way as during stick input.
            if (aCaptureJoystickR.sqrMagnitude == 0 && aCaptureJoystickL.sqrMagnitude == 0 && !aTouch)
            {
                if (aCaptureMouseMove.sqrMagnitude <= 0 && aWatchOutCount <= 0)
                {
                    if (angulerFadeTransition > 0)
                    {
                        angulerFadeTransition -= Time.unscaledDeltaTime * 2f;
                        ampFadeTransition = Mathf.Pow(1f - angulerFadeTransition, 2f);

                        if (angulerFadeTransition < 0)
                        {
                            angulerFadeTransition = 0;
                            ampFadeTransition = 0;
                        }
                    }
                }
            }

            // ampEaseAux adds an extra swing of a quarter of its value while it drains at 0.05 per
            // second.
            if(ampEaseAux > 0)
            {
                ampEaseAux -= (Time.unscaledDeltaTime * 0.05f);
                dStepAmplify += 0.25f * ampEaseAux;
            }
            
            // During the watch-out period the swing is fixed at 0.25, counted in frames rather
            // than seconds.
            if (aWatchOutCount > 0)
            {
                dStepAmplify = 0.25f;
                aWatchOutCount--;
            }

            JigglyBind(dStepAmplify, false);

            // If anything has moved the six limits away from the OnSetVisible defaults, this
            // screen drops to 10 and the card rises to 30; those values then fail the check every
            // frame and are written again.
            if(amplifyOffsetMax != 30f || amplifyOffsetMaxA != 30f || amplifyOffsetMaxB != 30f
                || cardUI.amplifyOffsetMax != 10f || cardUI.amplifyOffsetMaxA != 10f || cardUI.amplifyOffsetMaxB != 10f)
            {
                if (aWatchOutCount >= 0)
                {
                    amplifyOffsetMax = 10f;
                    amplifyOffsetMaxA = 10f;
                    amplifyOffsetMaxB = 10f;

                    if (cardUI != null)
                    {
                        cardUI.amplifyOffsetMax = 30f;
                        cardUI.amplifyOffsetMaxA = 30f;
                        cardUI.amplifyOffsetMaxB = 30f;
                    }
                }
            }
        }
    }

    public void StopItemShowcase()
    {
        if (_showcaseRoutine != null)
            StopCoroutine(_showcaseRoutine);
        _showcaseRoutine = null;
        // Any running showcase coroutine is stopped before the screen hides without animation.
        SetVisible(false, false);
    }

    public void OnPressButtonDone()
    {
        // Presses are ignored while focus is lost.
        if(_hasLostFocus)
            return;

        // Turning off the button and raycaster at once keeps a second press from running the exit
        // twice.
        doneButton.interactable = false;
        raycaster.enabled = false;

        if (_onCompleteCallback == null)
        {
            // Without a callback, the music fades over one second and the menu returns to Home.
            AudioManager.Main.FadeOutMusic(1.0f);
            MenuManager.instance.ReloadInventory();
            MenuManager.instance.ChangeScreen(MenuManager.Screens.Home, true, true);
        }
        else
        {
            MenuManager.instance.ReloadInventory();
            _onCompleteCallback();
        }
    }
}
