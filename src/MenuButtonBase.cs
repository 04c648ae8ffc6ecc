/*
 * Relays Unity EventSystem pointer and selection events for one UI object to delegates set from
 * outside. SetMouseEvents installs the callbacks, and each handler invokes its delegate only when
 * it is non-null, so unset events are ignored. Pointer enter, exit and click go to the mouse
 * delegates, and select and deselect go to the gamepad delegates. Submit reuses the click
 * delegate, so a mouse click and a gamepad or keyboard confirm run the same callback. Start looks
 * up the Button, Image and UICopyImage on the same GameObject and lets UICopyImage work on the
 * Image reference.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuButtonBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler, ISubmitHandler
{
    public delegate void MouseEvent();
    public delegate void GamepadEvent();
    public MenuButtonBase.MouseEvent MouseExitEvent;
    public MenuButtonBase.MouseEvent MouseEnterEvent;
    public MenuButtonBase.MouseEvent MouseOverEvent;
    public MenuButtonBase.MouseEvent MouseEventClick;
    public MenuButtonBase.GamepadEvent GamepadEnterEvent;
    public MenuButtonBase.GamepadEvent GamepadExitEvent;

    public UnityEngine.UI.Button _buttonReference;
    public UnityEngine.UI.Image _imageReference;
    public UICopyImage _imageCopyHandler;

    public void Start()
    {
        // An object without a Button is handed to UserInterfaceUtil.ClickableForNonButton, and
        // setup continues either way.
        _buttonReference = GetComponent<UnityEngine.UI.Button>();
        if (_buttonReference == null)
            UserInterfaceUtil.ClickableForNonButton(gameObject);

        _imageReference = GetComponent<UnityEngine.UI.Image>();
        // Without an Image there is nothing to copy, so the UICopyImage lookup is skipped and that
        // field keeps whatever it already held.
        if (_imageReference == null)
            return;

        _imageCopyHandler = GetComponent<UICopyImage>();
        if (_imageCopyHandler == null)
            return;

        // Passed by ref, so CopyImage may replace the Image that this component keeps in
        // _imageReference.
        _imageCopyHandler.CopyImage(ref _imageReference);
    }

    public void SetMouseEvents(MenuButtonBase.MouseEvent enterEvent, MenuButtonBase.MouseEvent exitEvent, MenuButtonBase.MouseEvent clickEvent, MenuButtonBase.MouseEvent overEvent = null, MenuButtonBase.GamepadEvent gamepadEnterEvent = null, MenuButtonBase.GamepadEvent gamepadExitEvent = null)
    {
        // Every delegate is overwritten, so an optional one left out becomes null and drops any
        // handler set by an earlier call.
        MouseExitEvent = exitEvent;
        MouseEnterEvent = enterEvent;
        MouseOverEvent = overEvent;
        MouseEventClick = clickEvent;
        GamepadEnterEvent = gamepadEnterEvent;
        GamepadExitEvent = gamepadExitEvent;
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        if (MouseEnterEvent != null)
            MouseEnterEvent();
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        if (MouseExitEvent != null)
            MouseExitEvent();
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        if (MouseEventClick != null)
            MouseEventClick();
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (GamepadEnterEvent != null)
            GamepadEnterEvent();
    }
    public void OnDeselect(BaseEventData eventData)
    {
        if (GamepadExitEvent != null)
            GamepadExitEvent();
    }
    public void OnSubmit(BaseEventData eventData)
    {
        // A submit (gamepad or keyboard confirm) runs the click delegate.
        if (MouseEventClick != null)
            MouseEventClick();
    }
}
