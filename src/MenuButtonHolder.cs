/*
 * Drives one menu button's animator-based load-in and load-out, its selection state, and whether
 * it can be used. A button counts as usable only when it is flagged interactable and its parent
 * CanvasGroup is interactable and fully opaque. Mission buttons are further gated by
 * ButtonHolder2's preload list, indexed by sibling position. Loading runs through coroutines that
 * are tracked by buttonAnimRoutine and the _delayedButtonLoadActive flag. Data setup is forwarded
 * to sibling components: MenuButtonMission, MenuButtonLevel, MenuButtonInventoryItem, and, through
 * SendMessage, any component with SetAction or RefreshState. Awake and OnEnable need animatorRef
 * to carry a StateTracker behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System;

public class MenuButtonHolder : MonoBehaviour
{
    public Animator animatorRef; // NOT private cause it wants to be available in the unity object
    public bool isSelected = false;
    public Button buttonRef = null;
    public TextMeshProUGUI buttonTextRef;
    public TorvaBexLocalizedText localizedText;
    public bool blockAnimateInOut;
    public string buttonText;
    public Button.ButtonClickedEvent onClickEvent;
    /// <summary>
    /// True while a delayed load is pending or has run. It stays true after LoadButtonWithDelay
    /// finishes, until UnloadButton (non-forced) or ClearButtonAnimRoutine resets it, so a
    /// non-forced LoadButton starts no second load in the meantime.
    /// </summary>
    public bool _delayedButtonLoadActive = false;
    public bool _shouldBeInteractable = false;
    public LocationData mapButtonLocation;
    /// <summary>
    /// loadInBool and loadOutBool are passed to Animator.Play as state names, and selectedBool to
    /// Animator.SetBool as a parameter name.
    /// </summary>
    public string loadInBool;
    public string loadOutBool;
    public string selectedBool;
    public string mouseEnterBool;
    public string loadedState;
    public string clickSFX;
    public string loadInSFX;
    public string unloadSFX;
    public string mouseExitSFX;
    public string mouseEnterSFX;
    public string clickLockedSFX;
    /// <summary>
    /// Holds only load coroutines. Unload coroutines are started without being stored here, so
    /// ClearButtonAnimRoutine cannot stop them.
    /// </summary>
    public Coroutine buttonAnimRoutine;
    public CanvasGroup canvasGroupRef;
    /// <summary>
    /// Records that the parent lookup already ran, even when it found nothing, so a missing
    /// CanvasGroup is not searched for again.
    /// </summary>
    public bool lookedForCanvasGroup = false;
    public StateTracker _stateTracker;
    public MenuButtonLevel levelRef;
    public MenuButtonMission missionRef;
    public MenuButtonInventoryItem inventoryItemRef;
    [SerializeField] public bool _canBeTriggeredWithController = false; // set to true on the last mission button, so that having the mouse floating over the last mission button doesn't block playing the level on gamepad
    public bool m_queuedAction;
    public float m_delay;
    public MenuButtonHolder most_recent_selection;
    // Set when a screen selects this button first; OnSelectAction runs then, and
    // OverrideFirstNavElements keeps the screen from moving the selection onto it.
    public bool IsFirstElementOnScreen;
    public Action OnSelectAction;
    public bool OverrideFirstNavElements;
    public bool _delayLoad;
    // The map location this button shows, when it is a map button.
    public MenuButtonMap DisplayedLocation => GetComponent<MenuButtonMap>();

    // Level rush button visuals: the glitch that slides the button in and out, the offset of its
    // details panel (and the one last applied), the time left of its vanish jiggle, and the level
    // screen's description text.
    public PerlinGlitch _perlinGlitch;
    public float _detailsOffset;
    public float lastDetailsOffset;
    public float m_vanishJiggleTime;
    public string _description = "";

    // The in-game menu's buttons this button stands for (the next level rush button).
    public class GameplayMenuButtons
    {
        public MenuButtonHolder _butttonNextLevelRush;
    }

    public GameplayMenuButtons gameplayMenuButton = new GameplayMenuButtons();

    // The map level this button stands for.
    public LevelDataHolder LevelDataHolder = new LevelDataHolder();

    // Moves the menu selection to the given object.
    public static void RequestSwitch(GameObject target)
    {
        // Does nothing when no EventSystem is active.
        if (EventSystem.current != null)
            EventSystem.current.SetSelectedGameObject(target);
    }

    // Pins the button's rect to the bottom-right corner of its parent, then runs the callback.
    public void RectToCornersBottomRight(Action onDone)
    {
        RectTransform rect = transform as RectTransform;
        if (rect != null)
        {
            // Anchors and pivot at (1, 0) mark the bottom-right corner, and a zero anchored
            // position puts the pivot on it. The callback runs even when the transform is not a
            // RectTransform.
            rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(1f, 0f);
            rect.anchoredPosition = Vector2.zero;
        }
        onDone?.Invoke();
    }

    // Screens set this to false to load the button in, true to hold it unloaded until later.
    public bool DelayLoad
    {
        get => _delayLoad;
        set
        {
            // True calls the non-forced UnloadButton, which only clears _delayedButtonLoadActive.
            // False calls the non-forced LoadButton, whose path waits a fixed 0.3 s, so m_delay
            // does not change the wait.
            _delayLoad = value;
            if (value)
                UnloadButton();
            else
                LoadButton(m_delay);
        }
    }

    // Shows or hides the button: animated through its load routines, or at once.
    public void TransVisible(bool visible, bool animate)
    {
        if (visible && animate)
            LoadButton(0f, true);
        else if (visible)
            ForceVisible();
        else if (animate)
            UnloadButton(0f, true);
        else
        {
            // Immediate hide: stops any load routine, then starts the load-out state on layer 0 at
            // normalized time 100, far past the end of a single run of the clip.
            ClearButtonAnimRoutine(true);
            if (animatorRef)
                animatorRef.Play(loadOutBool, 0, 100f);
        }
    }

    public Button ButtonRef
    {
        get
        {
            // Looked up on first use. Unity's bool check also fetches again if the cached
            // component was destroyed.
            if (!buttonRef)
                buttonRef = GetComponent<Button>();

            return buttonRef;
        }
    }
    public bool IsSelected
    {
        get => isSelected;
    }

    public bool ShouldBeInteractable
    {
        get { return _shouldBeInteractable; }
        set
        {
            _shouldBeInteractable = value;
        }
    }

    public bool CanBeTriggeredWithController
    {
        get { return _canBeTriggeredWithController; }
    }

    public void Awake()
    {
        // Throws if animatorRef is unset or has no StateTracker. When both levelRef and missionRef
        // are present, levelRef's unlock state wins because it is applied second.
        _stateTracker = animatorRef.GetBehaviour<StateTracker>();
        isSelected = false;

        if (missionRef)
            ShouldBeInteractable = missionRef._levelData.IsLevelUnlocked();

        if (levelRef)
            ShouldBeInteractable = levelRef._levelData.IsLevelUnlocked();
    }

    //this is how we can attach callbacks to the *specific* current button we're hovering over.
    public void OnSubmitWrapper()
    {
        // Acts on the EventSystem's current selection, not necessarily this object, and assumes
        // that selection exists and has a Button.
        GameObject eventSystemSelectedGameObject = UserInterfaceUtil.GetSelectedGameObject();
        eventSystemSelectedGameObject.GetComponent<Button>().onClick.Invoke();
    }

    public void OnEnable()
    {
        if (_stateTracker == null)
            _stateTracker = animatorRef.GetBehaviour<StateTracker>();

        // OnDisable removes the same handler, so each enable and disable pair leaves at most one
        // subscription.
        _stateTracker.OnTouchDrag += MouseExitCallback;
    }

    public void OnDisable()
    {
        _stateTracker.OnTouchDrag -= MouseExitCallback;
    }

    public void ForceVisible(Action<string> readyCallback = null)
    {
        // Stops any pending load, copies the visible text into the localization key (a failure is
        // only logged), refreshes the text, caches the canvas group, and jumps to the end of the
        // load-in state.
        ClearButtonAnimRoutine(true);
        try
        {
            localizedText.localizationKey = buttonTextRef.text;
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not update localization for button text while forcing an animation. Error message: " + e.ToString());
        }

        FrameworkUtil.UpdateLocalization(buttonTextRef);
        FindCanvasGroup();

        if (animatorRef)
        {
            animatorRef.Play(loadInBool, 0, 100f);
        }
    }

    public void FindCanvasGroup()
    {
        if (lookedForCanvasGroup)
            return;

        // GetComponentInParent checks this object first and then its ancestors.
        canvasGroupRef = transform.GetComponentInParent<CanvasGroup>();
        lookedForCanvasGroup = true;
    }

    public bool IsInteractable()
    {
        if (_shouldBeInteractable)
            if (IsCanvasGroupInteractable())
                return true;

        return false;
    }

    public bool IsCanvasGroupInteractable()
    // this function will check the canvas group parent for whether the UI is on or off and interactable
    // if the UI is off or not interactable, then weouldn't want to do this function
    {
        FindCanvasGroup();

        // A missing group counts as not interactable. An alpha below 1, for example 0.99 during a
        // fade, also blocks interaction.
        if (canvasGroupRef == null)
        {
            Debug.Log("CanvasGroupError : Button Interactable did not find a Canvas Group Parent",gameObject);
            return false;
        }

        if (!canvasGroupRef.interactable)
        {
            return false;
        }
        if (canvasGroupRef.alpha < 1.0f)
        {
            return false;
        }
        return true;
    }

    public void MouseEnterCallback()
    {
        // planet menu button loading logic
        if (!IsInteractable())
            return;
        else
        {
            // Sibling index 0 always passes. Index i > 0 needs preloadItemsReady[i - 1]: the
            // button at index 2 checks entry 1. If that entry is not ready, the Button is visually
            // deselected. On success nothing more happens here.
            int missionIndex = transform.GetSiblingIndex();
            if (missionIndex > 0)
            {
                if (!ButtonHolder2.instance.preloadItemsReady[missionIndex - 1])
                {
                    buttonRef.OnDeselect(null);
                    return;
                }
            }
        }
    }

    public void MouseOverCallback()
    {
        // space for callback if desired, forwarding from menubuttonbase
    }

    public void MouseExitCallback()
    {
    }

    public void GamepadEnterCallback()
    {
        // Always marks the button selected. For controller-triggerable buttons, a
        // not-yet-preloaded previous item skips MouseEnterCallback.
        SelectSingleControl();

        if (CanBeTriggeredWithController)
        {
            int missionIndex = transform.GetSiblingIndex();
            if (missionIndex > 0)
            {
                if (!ButtonHolder2.instance.preloadItemsReady[missionIndex - 1])
                    return;
            }
        }

        MouseEnterCallback();
    }

    public void GamepadExitCallback()
    {
        // Only controller-triggerable buttons clear their selected animator bool on deselect.
        // Others keep it set.
        if (CanBeTriggeredWithController)
        {
            SelectSingleControl(false);
        }

        MouseExitCallback();
    }

    public void SelectSingleControl(bool select = true)
    {
        isSelected = select;
        // Sets the bool on this object's own Animator. Selecting also moves the shared selected
        // icon to this button's world position.
        GetComponent<Animator>().SetBool(selectedBool, isSelected);
        if (select)
        {
            SelectedScript.instance.UpdateSelectedIcon(transform.position);
        }
    }

    public void ClickCallback()
    {
        // planet button clicking logic
        if (!UserInterfaceUtil.IsNavigatingMenu())
        {
            // For pointer input, the hover logic runs first, so an unready preload can deselect
            // the button before the gates below.
            MouseEnterCallback();
        }

        // The canvas check comes before the lock check, so a hidden or faded screen stays silent
        // instead of playing the locked sound.
        if (!IsCanvasGroupInteractable())
            return;

        if (!_shouldBeInteractable)
        {
            AudioController.instance.PlaySFX(clickLockedSFX);
            return;
        }

        int missionIndex = transform.GetSiblingIndex();

        if (missionIndex != 0)
        {
            // Same preload gate as in MouseEnterCallback. The click is dropped silently while the
            // previous item is not ready.
            if (!ButtonHolder2.instance.preloadItemsReady[missionIndex - 1])
                return;
        }

        // clicking action
        onClickEvent.Invoke();
        AudioController.instance.PlaySFX(clickSFX);
    }

    public void SetSelected()
    {
        // Needs EventSystem.current and buttonRef to be non-null.
        EventSystem.current.SetSelectedGameObject(buttonRef.gameObject);
    }

    public void ClearSelected()
    {
        // Clears the selection only when this button holds it, so another button's selection is
        // left alone.
        if (EventSystem.current.currentSelectedGameObject == buttonRef.gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void SetMissionData(MissionData d, int displayIndex)
    {
        missionRef = GetComponent<MenuButtonMission>();
        missionRef._missionData = d;
        // First level of the mission, or null when its level list is empty.
        missionRef._levelData = System.Linq.Enumerable.FirstOrDefault(d.levels);
        displayIndex++;
        // Zero-pads to two digits: index 4 becomes 5, "05" stays "05", and index 11 becomes 12, so
        // "012" is cut to "12".
        missionRef._textMissionIndex.text = ("0" + displayIndex).Substring(("0" + displayIndex).Length - 2);
        missionRef._textMissionName.text = missionRef._missionData.missionDisplayName;

        // Medal visuals change only when the mission has a medal sprite, and each value is written
        // only when it differs.
        if (d._medalSprite)
        {
            if (missionRef._imageMission && missionRef._imageMission.sprite != d._medalSprite)
                missionRef._imageMission.sprite = d._medalSprite;
            if (missionRef._imageMissionBG && missionRef._imageMissionBG.color != d._medalColor)
                missionRef._imageMissionBG.color = d._medalColor;
        }

        FrameworkUtil.UpdateLocalization(buttonTextRef);
    }

    // A mission screen's button: shows the mission (numbered by its place among the buttons).
    public void Setup(MissionData d, MenuScreen screen, bool interactable)
    {
        // The sibling index minus one, plus the one SetMissionData adds back, means the number
        // shown equals the sibling index: index 3 shows "03".
        SetMissionData(d, transform.GetSiblingIndex() - 1);
        ShouldBeInteractable = interactable;
    }

    // A location screen's button: its hub action button (MenuButtonHubAction) shows the action.
    public void Setup(HubAction hubAction, MenuScreen screen)
    {
        // Reaches every component on this GameObject with a SetAction method, such as
        // MenuButtonHubAction. With no receiver it does nothing.
        SendMessage("SetAction", hubAction, SendMessageOptions.DontRequireReceiver);
    }

    // Takes the lock state of the button's hub action again.
    public void RefreshLockStates()
    {
        // Like Setup, this calls RefreshState on any component of this GameObject that has it.
        SendMessage("RefreshState", SendMessageOptions.DontRequireReceiver);
    }

    public void SetLevelData(LevelData nd, int displayIndex)
    {
        levelRef = GetComponent<MenuButtonLevel>();
        levelRef.SetLevelData(nd, displayIndex);
    }

    public LevelData GetLevelData()
    {
        return levelRef._levelData;
    }

    public void SetCard(PlayerCardData cardData, MenuScreenInventory.Mode mode)
    {
        // Each inventory wrapper fetches the component again, so these calls work even if
        // inventoryItemRef was never assigned.
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        inventoryItemRef.SetCard(cardData, mode);
    }

    public void SetEquipped(bool equipped)
    {
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        inventoryItemRef.SetEquipped(equipped);
    }

    public PlayerCardData GetCardData()
    {
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        return inventoryItemRef.GetCardData();
    }

    public void SetMode(MenuButtonInventoryItem.Mode newMode)
    {
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        inventoryItemRef.SetMode(newMode);
    }

    public void SetSidequest(LevelData sidequestData, MenuScreenInventory.Mode mode)
    {
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        inventoryItemRef.SetSidequest(sidequestData, mode);
    }

    public LevelData GetSidequestData()
    {
        inventoryItemRef = GetComponent<MenuButtonInventoryItem>();
        return inventoryItemRef.GetSidequestData();
    }

    public bool GetLocked()
    {
        return false;
    }

    public void SetLocked(bool val)
    {
    }

    public void ResetButton()
    {
        // Clears the localization key, prefix and text, jumps to the end of the load-out state,
        // and plays the unload sound.
        ClearButtonAnimRoutine();
        localizedText.localizationKey = "";
        localizedText.prefix = "";
        buttonTextRef.text = "";
        animatorRef.Play(loadOutBool, 0, 100f);
        AudioController.instance.PlaySFX(unloadSFX);
    }

    public void LoadButton(float delay = 0.0f, bool force = false, Action<string> readyCallback = null)
    {
        // These checks only log, and loading continues either way. They read the cached
        // canvasGroupRef without running FindCanvasGroup.
        if (canvasGroupRef == null)
        {
            Debug.Log("CanvasGroupError : Button is started to load but it doesn't have a canvas group parent", gameObject);
        }

        if (canvasGroupRef != null && !canvasGroupRef.interactable)
        {
            Debug.Log("CanvasGroupError : Button is started to load but its canvas group parent interactable mode is off", gameObject);
        }

        if (canvasGroupRef != null && canvasGroupRef.alpha < 1.0f)
        {
            Debug.Log("CanvasGroupError : Button is started to load but its canvas group parent alpha is less than 1", gameObject);
        }

        FrameworkUtil.UpdateLocalization(buttonTextRef);
        if (force)
        {
            ClearButtonAnimRoutine(true);
            // Plays the load-in at once. If no delayed load is flagged, LoadButtonWithDelay also
            // runs 0.3 s later and starts the load-in state again from its beginning.
            if (delay == 0f)
            {
                if (animatorRef)
                {
                    ClearSelected();
                    animatorRef.Play(loadInBool, 0, 0f);
                    readyCallback?.Invoke("animationStarted");

                    AudioController.instance.PlaySFX(loadInSFX);
                }
                if (!_delayedButtonLoadActive)
                {
                    _delayedButtonLoadActive = true;
                    buttonAnimRoutine = StartCoroutine(LoadButtonWithDelay(0.3f));
                }
            }
            else
            {
                // A forced, delayed load passes the callback on but does not set
                // _delayedButtonLoadActive.
                buttonAnimRoutine = StartCoroutine(LoadButtonWithDelay(delay, readyCallback));
            }
        }
        else
        {
            // The non-forced path ignores delay and readyCallback, and starts a 0.3 s load only if
            // none is flagged.
            if (!_delayedButtonLoadActive)
            {
                _delayedButtonLoadActive = true;
                buttonAnimRoutine = StartCoroutine(LoadButtonWithDelay(0.3f));
            }
        }
    }

    public void UnloadButton(float delay = 0.0f, bool force = false)
    {
        // Forced: stops any load routine and resets the button after the delay. Non-forced: only
        // clears the pending flag, so nothing animates and a later LoadButton can schedule again.
        if (force)
        {
            ClearButtonAnimRoutine(true);
            StartCoroutine(UnloadButtonWithDelay(delay));
        }
        else
        {
            _delayedButtonLoadActive = false;
        }
    }

    public void ClearButtonAnimRoutine(bool force = false)
    {
        // The flag is cleared only when a routine is stored, so a flag set without a stored
        // routine survives this call.
        if (buttonAnimRoutine != null)
        {
            StopCoroutine(buttonAnimRoutine);
            buttonAnimRoutine = null;
            _delayedButtonLoadActive = false;
        }
    }

    public IEnumerator LoadButtonWithDelay(float delay,Action<string> readyCallback = null)
    {
        // Realtime wait ignores Time.timeScale, so buttons load while paused. The unload coroutine
        // uses a scaled wait, so it does not advance while timeScale is 0.
        yield return new WaitForSecondsRealtime(delay);
        ClearSelected();
        AudioController.instance.PlaySFX(loadInSFX);
        // The visible text becomes the localization key before the label is blanked and
        // localization is refreshed.
        localizedText.localizationKey = buttonTextRef.text;
        buttonTextRef.text = "";
        FindCanvasGroup();
        animatorRef.Play(loadInBool, 0, 0f);
        readyCallback?.Invoke("animationStarted");
        FrameworkUtil.UpdateLocalization(buttonTextRef);
    }

    public IEnumerator UnloadButtonWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // A set flag cancels this unload: the flag drops and the button is not reset.
        if (_delayedButtonLoadActive)
            //this is to stop some weird errors caused by double clicking the back button
            _delayedButtonLoadActive = false;
        else
        {
            ResetButton();
            yield return new WaitForSeconds(0.333f);
        }
    }
}
