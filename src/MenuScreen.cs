/*
 * Base class for menu screens: shows and hides a screen through its CanvasGroup and GameObject,
 * loads and unloads its delayed buttons, and chooses which element the EventSystem selects.
 * OnSetVisible restarts SetVisibleRoutine, which hides the buttons, waits buttonLoadDelay, records
 * the parent canvas's sorting order, loads the buttons, waits until MenuScreenManager reports the
 * screen on top and then selects by priority. Selection passes through the TrySelect methods and
 * ends in TrySelectElement on a MenuButtonHolder; each selection sets moveSelected so LateUpdate
 * resets the button select areas once that frame. Deselecting also updates the remembered
 * selection kept on a MenuButtonLockable.
 */
using eToile;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class MenuScreen : MonoBehaviour
{
    public Sprite _menuSprite;
    /// <summary>
    /// Drives alpha and input in SetVisible, so it must be assigned before the screen is shown or
    /// hidden.
    /// </summary>
    public CanvasGroup _canvasGroup;
    public bool _visible;
    [HideInInspector]
    public bool _setup;
    public GameObject _firstNavElement;
    /// <summary>
    /// Seconds of scaled time SetVisibleRoutine waits before loading buttons; 0 skips the wait.
    /// </summary>
    public float buttonLoadDelay = 0f;

    /// <summary>
    /// Buttons whose DelayLoad flag LoadButtons clears and UnloadButtons sets; null entries are
    /// skipped everywhere.
    /// </summary>
    public List<MenuButtonHolder> buttonsToLoad = new List<MenuButtonHolder>();

    public ScrollRect scrollRectRef;

    /// <summary>
    /// Source TrySelectActiveElementByPriority picks the selection from: the first nav element, the
    /// first entry of buttonsToLoad, or the first holder found under this object.
    /// </summary>
    public enum SelectionPriority
    {
        FIRST_NAV = 0,
        FROM_BTNS_TO_LOAD = 1,
        FROM_BTNS_IN_CHILDREN = 2,
    }

    public float _transTime = 0.4f;

    // Optional full-screen black image the menu fades over this screen.
    public Image _blackScreen;

    // Shows the screen and starts its selection and button loading.
    public virtual void Enable()
    {
        SetVisible(true, true);
        OnSetVisible(true);
    }

    // Hides the screen, unloading its buttons.
    public virtual void Disable()
    {
        SetVisible(false, true);
        OnSetInvisible(true);
    }

    // Logs an error (with its category) when the condition does not hold, or the value is missing.
    public void ASSERT(bool condition, string message, string category)
    {
        if (!condition)
            Debug.LogError("[" + category + "] " + message);
    }

    public void ASSERT(object value, string message, string category)
    {
        ASSERT(value != null, message, category);
    }

    // Metrics event of a finished playthrough: the loop played, whether it was completed, the total
    // play time in seconds and how many level rush planets were finished.
    public void metrics_ModalPlaythroughComplete(string pngIndex, bool pbLoopComplete, int pTime, int pLevelAccess)
    {
        Debug.Log("Metrics: ModalPlaythroughComplete loop=" + pngIndex + " loopComplete=" + pbLoopComplete + " time=" + pTime + " levelAccess=" + pLevelAccess);
    }

    // Per-frame work of the active screen, run by the main menu.
    public virtual void Tick(float deltaTime)
    {
    }

    // This function sets the state of the UI Elements of this screen.
    public virtual void SetVisible(bool vis, bool animate, bool interactable = true)
    {
        // interactable also decides raycast blocking, so a screen shown with false neither takes
        // input nor stops clicks reaching what is under it.
        _visible = vis;
        _canvasGroup.alpha = vis ? 1.0f : 0.0f;
        _canvasGroup.interactable = interactable;
        _canvasGroup.blocksRaycasts = interactable;

        gameObject.SetActive(vis);

        // Hiding also runs TryDeselectSelectedElement so a lockable's remembered selection is
        // updated.
        if (!vis)
        {
            TryDeselectSelectedElement();
        }
    }

    // Closes the screen: hides it at once, its routines stopped.
    public void Close()
    {
        // Stops SetVisibleRoutine and any other routine first, so none of them selects or loads
        // buttons after the close.
        StopAllCoroutines();
        SetVisible(false, false);
    }

    public void SetToActiveMenuScreen()
    {
        MenuScreenManager.Instance.SetActiveMenu(this, 0.0f);
    }

    // Typically, when the menu is disabled, the element will still be selected in the EventSystem, so we need to pull that to clear it out.
    public void ForceDeselectEventSystemCurrentElement()
    {
        EventSystem.current.SetSelectedGameObject(null);
    }

    // Gets the current state of the screen
    public bool GetIsVisible()
    {
        return _visible;
    }

    public bool _isFocusReturnedToThisScreen = false;
    public bool IsFocusReturnedToThisScreen
    {
        get { return _isFocusReturnedToThisScreen; }
        set { _isFocusReturnedToThisScreen = value; }
    }

    public int SortingOrder => _sortingOrder;
    public int _sortingOrder;

    public GameObject _lastSelected;
    public Canvas _closestCanvasInParent;
    public bool IsAllowedToSelectElement = false;

    public Canvas FindClosestCanvasInParent()
    {
        // GetComponentInParent also checks this object, but the loop below replaces that result
        // with the nearest Canvas on a parent, so a Canvas on this object is used only when no
        // parent has one; with none at all the result is null.
        Canvas closestCanvas = GetComponentInParent<Canvas>();
        Transform parent = transform.parent;
        while (parent != null)
        {
            if (parent.TryGetComponent(out Canvas parentCanvas))
            {
                closestCanvas = parentCanvas;
                break;
            }

            parent = parent.parent;
        }

        return closestCanvas;
    }

    public bool IsOnTopOfVisualStack()
    {
        return MenuScreenManager.Instance.IsOnTop(this);
    }

    /// <summary>
    /// Handle of the running SetVisibleRoutine, kept so OnSetVisible can stop it before starting
    /// another.
    /// </summary>
    public Coroutine _setVisCoroutine;

    public IEnumerator SetVisibleRoutine()
    {
        // Buttons are hidden first and loaded again after the delay, so every showing starts from
        // hidden buttons.
        ForceUnloadButtons();

        if (buttonLoadDelay != 0f)
        {
            float t = 0f;
            while (t < buttonLoadDelay)
            {
                t += Time.deltaTime;
                yield return null;
            }
        }

        TryDeselectSelectedElement();

        Canvas c = FindClosestCanvasInParent();
        // The screen's sorting order mirrors the canvas it sits under; SortingOrder exposes this
        // value.
        _sortingOrder = c.sortingOrder;

        if (c.TryGetComponent(out GraphicRaycaster gr))
            gr.enabled = true;

        // Recorded before selection changes: when nothing was selected on entry, the selection
        // below is forced past the early return in TrySelectActiveElementByPriority.
        bool forceSelection = EventSystem.current.currentSelectedGameObject == null;

        // Resets the scroll to a fixed horizontal position each time the screen shows.
        if (scrollRectRef != null)
            scrollRectRef.horizontalNormalizedPosition = 0.54f;

        LoadButtons();

        MenuScreenManager.Instance.ChangeActiveMenuCanvasSortOrder();

        // Selection waits one frame at a time until the manager puts this screen on top, so a
        // covered screen does not take focus.
        while (IsOnTopOfVisualStack() == false)
            yield return null;

        TrySelectActiveElementByPriority(SelectionPriority.FIRST_NAV, forceSelection);

        // Uses the _closestCanvasInParent field, not c: the button holder input module is disabled
        // only when that field is the main menu canvas.
        GameControllerBase.Instance._buttonHolderInputModule.enabled = _closestCanvasInParent != GameControllerBase.Instance._canvasMenu;
    }

    // This can be called to directly visually set the screen to visible
    public virtual void OnSetVisible(bool animate)
    {
        // Stopping the previous routine keeps two delayed loads from running at once when the
        // screen is shown twice in quick succession.
        if (_setVisCoroutine != null)
        {
            StopCoroutine(_setVisCoroutine);
        }

        _setVisCoroutine = StartCoroutine(SetVisibleRoutine());


    }

    public bool TryDeselectSelectedElement()
    {
        Selectable selectedElement = null;

        // The empty catch covers a missing selection or EventSystem, leaving selectedElement null.
        try
        {
            selectedElement = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
        }
        catch { }

        bool result = false;
        // Only elements with a right neighbour count; result is true for them even when no
        // lockable is found.
        if (selectedElement != null && selectedElement.navigation.selectOnRight != null)
        {
            result = true;

            MenuButtonLockable mbl = null;
            if (selectedElement.TryGetComponent(out MenuButtonLockable m))
            {
                mbl = m;
            }
            else if (selectedElement.GetComponentInParent<MenuButtonLockable>() != null)
            {
                mbl = selectedElement.GetComponentInParent<MenuButtonLockable>();
            }

            if (mbl != null)
            {
                // The branches are exclusive: an existing remembered selection is cleared on both
                // ends, otherwise the last enabled button's link is cleared, otherwise the right
                // neighbour's holder becomes the remembered selection.
                if (mbl.most_recent_selection)
                {
                    mbl.most_recent_selection.most_recent_selection = null;
                    mbl.most_recent_selection = null;
                }

                else if (mbl.lastEnabledButton)
                {
                    mbl.lastEnabledButton.most_recent_selection = null;
                    mbl.lastEnabledButton = null;
                }

                else if (mbl.most_recent_selection == null)
                {
                    mbl.most_recent_selection = selectedElement.navigation.selectOnRight.GetComponent<MenuButtonHolder>();
                }

                // mostRecentScreen is set to this only when it already holds a screen.
                if (mbl.mostRecentScreen != null)
                {
                    mbl.mostRecentScreen = this;
                }
            }
        }

        return result;
    }

    public void DeselecNonSelectedElements()
    {
        // Starts from _lastSelected; a lockable on the current selection can replace it with its
        // remembered, last enabled or default button.
        GameObject ignoreObject = _lastSelected;
        Selectable current = EventSystem.current.currentSelectedGameObject == null ? null : EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
        if (current != null && current.navigation.selectOnRight != null)
        {
            MenuButtonLockable mbl = null;
            if (current.TryGetComponent<MenuButtonLockable>(out MenuButtonLockable m))
            {
                mbl = m;
            }
            else if (current.GetComponentInParent<MenuButtonLockable>() != null)
            {
                mbl = current.GetComponentInParent<MenuButtonLockable>();
            }

            if (mbl != null)
            {
                if (mbl.most_recent_selection != null)
                {
                    ignoreObject = mbl.most_recent_selection.gameObject;
                }

                else if (mbl.lastEnabledButton != null)
                {
                    ignoreObject = mbl.lastEnabledButton.gameObject;
                }

                else if (mbl.defaultSelectedItem != null)
                {
                    mbl.defaultSelectedItem.IsFirstElementOnScreen = true;
                    ignoreObject = mbl.defaultSelectedItem.gameObject;
                }

                else if (this != null)
                {
                    mbl.mostRecentScreen = this;
                }
            }
        }

        // Scans every active Selectable and calls OnDeselect on each one except ignoreObject and
        // its children and grandchildren.
        Selectable[] selectables = FindObjectsByType<Selectable>(FindObjectsInactive.Exclude, FindObjectsSortMode.None);
        foreach (Selectable s in selectables)
        {
            if (ignoreObject != null)
                if (TryGetObjectInParent(ignoreObject.transform, s.transform))
                {
                    continue;
                }

            s.OnDeselect(null);
        }

    }

    public Selectable GetSelectedElementInCurrentScreen()
    {
        // Prefers the lockable's remembered selection, then its default item, then
        // _firstNavElement; null when none of them is set.
        MenuButtonLockable mbl = GetComponent<MenuButtonLockable>();
        if (mbl != null)
        {
            MenuButtonHolder buttonHolder = mbl.most_recent_selection ? mbl.most_recent_selection : mbl.defaultSelectedItem;
            if (buttonHolder)
                return buttonHolder.ButtonRef;
        }

        if (_firstNavElement)
            return _firstNavElement.GetComponent<Selectable>();

        return null;
    }

    public bool TrySelectActiveElementByPriority(SelectionPriority selectionPriority = SelectionPriority.FIRST_NAV, bool forceSelection = false)
    {
        try
        {
            // Without forcing, a selection already inside _firstNavElement keeps focus when a
            // lockable default item exists, and the method returns false.
            if (forceSelection == false)
            {
                int selectedID = EventSystem.current.currentSelectedGameObject == null ? -1 : EventSystem.current.currentSelectedGameObject.GetInstanceID();
                MenuButtonLockable lockable = GetComponent<MenuButtonLockable>();
                int buttonHolderID = lockable == null || lockable.defaultSelectedItem == null ? -1 : lockable.defaultSelectedItem.gameObject.GetInstanceID();

                Selectable selectedIsInFirst = null;
                if (selectedID != -1 && _firstNavElement != null)
                {
                    selectedIsInFirst = TryGetSelectableInParent(_firstNavElement.transform, EventSystem.current.currentSelectedGameObject.transform);
                }

                if (buttonHolderID != -1 && selectedIsInFirst)
                {
                    return false;
                }
            }

            bool result = false;
            // Each priority passes null as the current selection, so the chosen holder is marked
            // first on screen, its select action runs and it is selected.
            switch (selectionPriority)
            {
                case SelectionPriority.FIRST_NAV:
                    result = TrySelectFirstNavElement(null);
                    break;
                case SelectionPriority.FROM_BTNS_TO_LOAD:
                    result = TrySelectFirstInButtonsToLoad(null);
                    break;
                case SelectionPriority.FROM_BTNS_IN_CHILDREN:
                    result = TrySelectFirstButtonHolderInChildren(null);
                    break;
            }

            return result;
        }

        catch
        {
            Debug.Log("issue selecting initial element on menu screen.");
            return false;
        }
    }

    public bool TrySelectFirstNavElement(Selectable currentlySelected)
    {
        if (_firstNavElement != null)
        {
            // Skips selecting when currentlySelected is already within _firstNavElement; with null
            // it always tries.
            if (TryGetSelectableInParent(_firstNavElement.transform, currentlySelected == null ? null : currentlySelected.transform) == null)
            {
                // _firstNavElement needs a MenuButtonHolder; without one TrySelectElement receives
                // null and returns false.
                return TrySelectElement(_firstNavElement.GetComponent<MenuButtonHolder>(), currentlySelected);
            }
        }

        return false;
    }

    // This function looks in the buttonsToLoad variable and tries to get a selectable element from one of the buttons that we can use
    // to select the first option on this screen.
    public bool TrySelectFirstInButtonsToLoad(Selectable currentlySelected)
    {
        return buttonsToLoad.Count > 0 && TrySelectElement(buttonsToLoad[0], currentlySelected);
    }

    // This function checks if the current objects has a menu button holder, and attempts to select the first element found.
    public bool TrySelectFirstButtonHolderInChildren(Selectable currentlySelected)
    {
        MenuButtonHolder mbh = gameObject.transform.GetComponentInChildren<MenuButtonHolder>();
        if (mbh != null)
            return TrySelectElement(mbh, currentlySelected);
        return false;
    }

    /// <summary>
    /// Set on each selection; LateUpdate consumes it to reset the select areas once per frame.
    /// </summary>
    bool moveSelected = false;
    public bool TrySelectElement(MenuButtonHolder buttonHolder, Selectable currentlySelected)
    {
        // A holder counts only when it is active in the hierarchy and its button is interactable.
        if (buttonHolder != null && buttonHolder.gameObject.activeInHierarchy)
        {
            if (buttonHolder.ButtonRef.interactable)
            {
                if (currentlySelected == null)
                {
                    buttonHolder.IsFirstElementOnScreen = true;
                    buttonHolder.OnSelectAction?.Invoke();
                }

                // A holder with OverrideFirstNavElements set is never selected here and the method
                // returns false.
                if (buttonHolder.OverrideFirstNavElements == false)
                {
                    // With a current selection, the holder is still selected when its button has
                    // no down neighbour or when the current selection lies outside it.
                    if (currentlySelected == null || 
                        (currentlySelected != null && buttonHolder.ButtonRef.navigation.selectOnDown == null) || 
                        (currentlySelected != null && TryGetSelectableInParent(buttonHolder.transform, currentlySelected.transform) == null))
                    {
                        moveSelected = true;
                        buttonHolder.ButtonRef.Select();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    // This function sets the selected element to the element specified, if it is valid
    public bool TrySelectElement(MenuButtonLockable buttonLockable, Selectable currentlySelected)
    {
        if (buttonLockable != null && buttonLockable.gameObject.activeInHierarchy)
        {
            if (buttonLockable.defaultSelectedItem != null)
            {
                if (buttonLockable.defaultSelectedItem.ButtonRef.interactable)
                {
                    // Together with the overload above, OnSelectAction runs once either way: here
                    // when something is selected, there when nothing is.
                    if (currentlySelected != null)
                    {
                        buttonLockable.defaultSelectedItem.IsFirstElementOnScreen = true;
                        buttonLockable.defaultSelectedItem.OnSelectAction?.Invoke();
                    }

                    moveSelected = true;
                    return TrySelectElement(buttonLockable.defaultSelectedItem, currentlySelected);
                }
            }
        }
        return false;
    }

    public void LateUpdate()
    {
        if (moveSelected == true)
        {
            // Runs after the frame's Update calls, so all selections made in that frame are
            // handled by one reset.
            MenuButtonSelectArea.ResetButtonSelectAreas();
            moveSelected = false;
        }
    }

    public virtual void OnSetInvisible(bool animate = false)
    {
        // Deselection runs first, while the selected element is still active.
        TryDeselectSelectedElement();
        ForceUnloadButtons();
        SetVisible(false, animate);
    }

    public void OnReadyForSelection(string stateInfo)
    {
        // Clears any pending reset, then reselects by first-nav priority without forcing.
        moveSelected = false;
        TrySelectActiveElementByPriority(SelectionPriority.FIRST_NAV);
    }

    public virtual void LoadButtons()
    {
        for (int i = 0; i < buttonsToLoad.Count; ++i)
        {
            if (buttonsToLoad[i] != null)
                buttonsToLoad[i].DelayLoad = false;
        }
    }

    // This function disables all buttons to delayed load on the screen so we can activate them later
    public void UnloadButtons()
    {
        foreach (MenuButtonHolder buttonHolder in buttonsToLoad)
        {
            if(buttonHolder != null)
                buttonHolder.DelayLoad = true;
        }
    }

    public void ForceButtonsVisible()
    {
        // Only direct children are checked here; holders deeper down are reached only through
        // buttonsToLoad.
        foreach (Transform child in transform)
        {
            if (child.GetComponent<MenuButtonHolder>())
            {
                MenuButtonHolder holder = child.GetComponent<MenuButtonHolder>();
                if (holder != null)
                {
                    holder.TransVisible(true, false);
                }
            }
        }

        foreach (MenuButtonHolder buttonHolder in buttonsToLoad)
        {
            if (buttonHolder != null)
                buttonHolder.TransVisible(true, false);
        }
    }

    public void ForceUnloadButtons()
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<MenuButtonHolder>())
            {
                MenuButtonHolder holder = child.GetComponent<MenuButtonHolder>();
                if (holder != null)
                {
                    holder.TransVisible(false, false);
                }
            }
        }

        foreach (MenuButtonHolder buttonHolder in buttonsToLoad)
        {
            if (buttonHolder != null)
                buttonHolder.TransVisible(false, false);
        }
    }

    /// <summary>
    /// Returns the Selectable on parent if it is the target, then searches a holder's ButtonRef,
    /// then children up to maxRecursion levels; the default 2 reaches grandchildren, and a
    /// ButtonRef search starts again with a depth of 2.
    /// </summary>
    private Selectable TryGetSelectableInParent(Transform parent, Transform selectable, int maxRecursion = 2)
    {
        if (parent == null || selectable == null)
            return null;

        Selectable ele;
        if (parent.TryGetComponent<Selectable>(out ele))
        {
            if (ele.transform == selectable)
            {
                return ele;
            }
        }

        if (parent.TryGetComponent<MenuButtonHolder>(out MenuButtonHolder mbh))
        {
            ele = TryGetSelectableInParent(mbh.ButtonRef.transform, selectable);
            if (ele != null)
            {
                return ele;
            }
        }

        if (maxRecursion > 0)
        {
            foreach (Transform childPar in parent)
            {
                ele = TryGetSelectableInParent(childPar, selectable, maxRecursion - 1);
                if (ele != null)
                {
                    return ele;
                }
            }
        }

        return null;
    }

    private bool TryGetObjectInParent(Transform parent, Transform child, int maxRecursion = 2)
    {
        // Two nulls count as a match; a single null does not.
        if (parent == null && child == null)
            return true;
        if (parent == null || child == null)
            return false;

        if (parent == child)
            return true;

        // The default depth of 2 covers parent, its children and its grandchildren.
        if (maxRecursion > 0)
        {
            foreach (Transform childPar in parent)
            {
                if (TryGetObjectInParent(childPar, child, maxRecursion - 1))
                    return true;
            }
        }

        return false;
    }
}
