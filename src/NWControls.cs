/*
 * Wraps a Unity Input System action asset built from embedded JSON: a Gameplay map and a UI map,
 * each with keyboard, mouse and gamepad bindings, plus five control schemes. The constructor
 * parses the asset and resolves every map and action once into readonly fields, and the
 * GameplayActions and UIActions structs are thin views over those fields. A receiver implementing
 * IGameplayActions or IUIActions is hooked up through SetCallbacks, which detaches the previous
 * receiver before attaching the new one. The collection members forward to the asset, and Dispose
 * destroys it, after which the cached actions belong to a destroyed asset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

/// <summary>
/// Implements the Input System collection interfaces by forwarding each member to m_Asset, so code
/// written against IInputActionCollection2 can take this wrapper in place of the asset.
/// </summary>
public class NWControls : IInputActionCollection2, IInputActionCollection, IEnumerable<InputAction>, IEnumerable, IDisposable
{
    /// <summary>
    /// Sole owner of the parsed asset; every map and action field points into it, and Dispose
    /// destroys it.
    /// </summary>
    public readonly InputActionAsset m_Asset;

    /// <summary>
    /// The Gameplay map and the nine actions below are fixed at construction; Enable and Disable on
    /// GameplayActions toggle the map as a whole.
    /// </summary>
    public readonly InputActionMap m_Gameplay;
    /// <summary>
    /// Receiver currently attached to the Gameplay actions. SetCallbacks reads it to detach the old
    /// handlers, so it must only change through SetCallbacks.
    /// </summary>
    public IGameplayActions m_GameplayActionsCallbackInterface;
    /// <summary>
    /// Each action field is set once in the constructor and read by the view structs; none is
    /// reassigned.
    /// </summary>
    public readonly InputAction m_Gameplay_Jump;
    public readonly InputAction m_Gameplay_FireCard;
    public readonly InputAction m_Gameplay_FireCardAlt;
    public readonly InputAction m_Gameplay_SwapCard;
    public readonly InputAction m_Gameplay_Move;
    public readonly InputAction m_Gameplay_Look;
    public readonly InputAction m_Gameplay_GyroOrientation;
    public readonly InputAction m_Gameplay_GyroDisable;
    public readonly InputAction m_Gameplay_Restart;

    /// <summary>
    /// The UI map and its fifteen actions, resolved the same way as the Gameplay ones.
    /// </summary>
    public readonly InputActionMap m_UI;
    /// <summary>
    /// Receiver currently attached to the UI actions, kept for the same detach step in
    /// UIActions.SetCallbacks.
    /// </summary>
    public IUIActions m_UIActionsCallbackInterface;
    public readonly InputAction m_UI_Submit;
    public readonly InputAction m_UI_Cancel;
    public readonly InputAction m_UI_Start;
    public readonly InputAction m_UI_Pause;
    public readonly InputAction m_UI_Leaderboards;
    public readonly InputAction m_UI_DialogueFastForward;
    public readonly InputAction m_UI_MenuTabRight;
    public readonly InputAction m_UI_MenuTabLeft;
    /// <summary>
    /// Navigate through RightClick are PassThrough actions in the JSON: they report changes of any
    /// bound control directly, without the button press threshold and without picking a single
    /// controlling control.
    /// </summary>
    public readonly InputAction m_UI_Navigate;
    public readonly InputAction m_UI_Point;
    public readonly InputAction m_UI_Click;
    public readonly InputAction m_UI_ScrollWheel;
    public readonly InputAction m_UI_MiddleClick;
    public readonly InputAction m_UI_RightClick;
    public readonly InputAction m_UI_DialogueAdvance;

    /// <summary>
    /// Cached indexes into asset.controlSchemes, -1 until the matching scheme property first looks
    /// the name up.
    /// </summary>
    public int m_PCSchemeIndex = -1;
    public int m_SwitchSchemeIndex = -1;
    public int m_KeyboardSchemeIndex = -1;
    public int m_MouseSchemeIndex = -1;
    public int m_GamepadSchemeIndex = -1;

    // Builds the action asset (the game's default bindings for keyboard and mouse, and gamepad) and
    // takes its maps and actions.
    public NWControls()
    {
        // Two maps and five schemes. Bindings carry group lists such as PC;Keyboard or
        // Gamepad;Switch, so the PC and Keyboard schemes share the keyboard bindings, PC and Mouse
        // share the mouse ones, and Gamepad and Switch share every gamepad binding. Move and
        // Navigate use 2DVector composites whose up/down/left/right parts are single keys;
        // Navigate has two such composites, arrows and WASD, plus the left stick and d-pad.
        // Several controls feed two actions: Enter drives Submit and Start, Escape drives Cancel
        // and Pause.
        m_Asset = InputActionAsset.FromJson(@"{""name"":""NWControls"",""maps"":[
 {""name"":""Gameplay"",""actions"":[
  {""name"":""Jump"",""type"":""Button""},
  {""name"":""FireCard"",""type"":""Button""},
  {""name"":""FireCardAlt"",""type"":""Button""},
  {""name"":""SwapCard"",""type"":""Button""},
  {""name"":""Move"",""type"":""Value"",""expectedControlType"":""Vector2""},
  {""name"":""Look"",""type"":""Value"",""expectedControlType"":""Vector2""},
  {""name"":""GyroOrientation"",""type"":""Value"",""expectedControlType"":""Quaternion""},
  {""name"":""GyroDisable"",""type"":""Button""},
  {""name"":""Restart"",""type"":""Button""}
 ],""bindings"":[
  {""id"":""859328e8-9bfe-56fa-8d34-c42e522189c6"",""path"":""<Keyboard>/space"",""action"":""Jump"",""groups"":""PC;Keyboard""},
  {""id"":""05c616b9-1029-589f-b7fd-a1d970e76088"",""path"":""<Gamepad>/buttonSouth"",""action"":""Jump"",""groups"":""Gamepad;Switch""},
  {""id"":""38bcafbc-988e-5c7b-818e-323a41338d89"",""path"":""<Mouse>/leftButton"",""action"":""FireCard"",""groups"":""PC;Mouse""},
  {""id"":""90e9b659-6aee-5940-b81a-8568569a51da"",""path"":""<Gamepad>/rightTrigger"",""action"":""FireCard"",""groups"":""Gamepad;Switch""},
  {""id"":""2eff2f1d-50eb-5dac-a6da-f3bf6a8346b0"",""path"":""<Mouse>/rightButton"",""action"":""FireCardAlt"",""groups"":""PC;Mouse""},
  {""id"":""542107f2-5621-583b-93ba-1ce88ff3f8e3"",""path"":""<Gamepad>/leftTrigger"",""action"":""FireCardAlt"",""groups"":""Gamepad;Switch""},
  {""id"":""58bf3ac1-0948-5f5e-933c-6c832ca50094"",""path"":""<Keyboard>/e"",""action"":""SwapCard"",""groups"":""PC;Keyboard""},
  {""id"":""f413b7d3-dbc8-5d6e-be25-f3d03276f46f"",""path"":""<Gamepad>/buttonNorth"",""action"":""SwapCard"",""groups"":""Gamepad;Switch""},
  {""id"":""b53dc378-ef04-53d1-bd36-b7229f3611c0"",""name"":""2DVector"",""path"":""2DVector"",""action"":""Move"",""isComposite"":true},
  {""id"":""3923b1aa-8559-53e9-8172-67092a5b629d"",""name"":""up"",""path"":""<Keyboard>/w"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""31d3cbf8-a6f5-5616-901b-ba3a8756366d"",""name"":""down"",""path"":""<Keyboard>/s"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""2d943c1b-548f-5c3f-82e2-a5726b16ef4a"",""name"":""left"",""path"":""<Keyboard>/a"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""7f741d30-3977-5b4b-9e62-db9e46622d75"",""name"":""right"",""path"":""<Keyboard>/d"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""af836e89-45f8-5c11-bf9f-02563c0b4b16"",""path"":""<Gamepad>/leftStick"",""action"":""Move"",""groups"":""Gamepad;Switch""},
  {""id"":""140a35ba-c0b0-57e6-911a-7eabd6a529da"",""path"":""<Mouse>/delta"",""action"":""Look"",""groups"":""PC;Mouse""},
  {""id"":""d504cd14-ef26-5d12-92d0-36291e56e57e"",""path"":""<Gamepad>/rightStick"",""action"":""Look"",""groups"":""Gamepad;Switch""},
  {""id"":""7a35e843-096b-5276-8701-e37cc0b388aa"",""path"":""<Gamepad>/rightStick"",""action"":""GyroOrientation"",""groups"":""Gamepad;Switch""},
  {""id"":""8da942a2-1d71-5a77-b427-5763e99539e7"",""path"":""<Gamepad>/rightStickPress"",""action"":""GyroDisable"",""groups"":""Gamepad;Switch""},
  {""id"":""a3b3f591-e145-55f5-b3fd-80c1847a8f12"",""path"":""<Keyboard>/r"",""action"":""Restart"",""groups"":""PC;Keyboard""},
  {""id"":""8d662256-89e4-56b0-af17-fc3f31b21ad4"",""path"":""<Gamepad>/select"",""action"":""Restart"",""groups"":""Gamepad;Switch""}
 ]},
 {""name"":""UI"",""actions"":[
  {""name"":""Submit"",""type"":""Button""},
  {""name"":""Cancel"",""type"":""Button""},
  {""name"":""Start"",""type"":""Button""},
  {""name"":""Pause"",""type"":""Button""},
  {""name"":""Leaderboards"",""type"":""Button""},
  {""name"":""DialogueFastForward"",""type"":""Button""},
  {""name"":""MenuTabRight"",""type"":""Button""},
  {""name"":""MenuTabLeft"",""type"":""Button""},
  {""name"":""Navigate"",""type"":""PassThrough"",""expectedControlType"":""Vector2""},
  {""name"":""Point"",""type"":""PassThrough"",""expectedControlType"":""Vector2""},
  {""name"":""Click"",""type"":""PassThrough"",""expectedControlType"":""Button""},
  {""name"":""ScrollWheel"",""type"":""PassThrough"",""expectedControlType"":""Vector2""},
  {""name"":""MiddleClick"",""type"":""PassThrough"",""expectedControlType"":""Button""},
  {""name"":""RightClick"",""type"":""PassThrough"",""expectedControlType"":""Button""},
  {""name"":""DialogueAdvance"",""type"":""Button""}
 ],""bindings"":[
  {""id"":""649a7dcc-8310-5695-aa44-4ce59ce42177"",""path"":""<Keyboard>/enter"",""action"":""Submit"",""groups"":""PC;Keyboard""},
  {""id"":""8bd58c9d-036d-5501-96fd-df3ba588148d"",""path"":""<Gamepad>/buttonSouth"",""action"":""Submit"",""groups"":""Gamepad;Switch""},
  {""id"":""c1e5eb06-c890-540c-8e40-03cb606d348d"",""path"":""<Keyboard>/escape"",""action"":""Cancel"",""groups"":""PC;Keyboard""},
  {""id"":""c4670dfa-2e3c-5948-8cba-7f9b998dcbd4"",""path"":""<Gamepad>/buttonEast"",""action"":""Cancel"",""groups"":""Gamepad;Switch""},
  {""id"":""30206b8e-6911-58fe-b619-1a97db1b4a74"",""path"":""<Keyboard>/enter"",""action"":""Start"",""groups"":""PC;Keyboard""},
  {""id"":""72e281d8-5f44-508a-990a-5a0ba24c90d7"",""path"":""<Gamepad>/start"",""action"":""Start"",""groups"":""Gamepad;Switch""},
  {""id"":""ffd99c44-3159-5749-a3ba-479677ae4c08"",""path"":""<Keyboard>/escape"",""action"":""Pause"",""groups"":""PC;Keyboard""},
  {""id"":""dac09f0b-3877-53b2-b363-1c96eaf250be"",""path"":""<Gamepad>/start"",""action"":""Pause"",""groups"":""Gamepad;Switch""},
  {""id"":""2150f6df-7c58-52d9-b737-28978554aa1d"",""path"":""<Keyboard>/tab"",""action"":""Leaderboards"",""groups"":""PC;Keyboard""},
  {""id"":""f418b7c8-5d65-5281-8123-3564ad6e1d1a"",""path"":""<Gamepad>/buttonNorth"",""action"":""Leaderboards"",""groups"":""Gamepad;Switch""},
  {""id"":""977a979f-92f1-5b6a-b041-ec9b11b8df1a"",""path"":""<Keyboard>/leftCtrl"",""action"":""DialogueFastForward"",""groups"":""PC;Keyboard""},
  {""id"":""6768c1fd-d9e6-5228-9604-02b6c946b6ee"",""path"":""<Gamepad>/buttonWest"",""action"":""DialogueFastForward"",""groups"":""Gamepad;Switch""},
  {""id"":""23f225f7-8e4f-5ab0-ad6c-6dd999cb8152"",""path"":""<Keyboard>/e"",""action"":""MenuTabRight"",""groups"":""PC;Keyboard""},
  {""id"":""1bc536ec-a8bd-5f47-b06b-d52766ed9bf1"",""path"":""<Gamepad>/rightShoulder"",""action"":""MenuTabRight"",""groups"":""Gamepad;Switch""},
  {""id"":""40c4f66a-c9fb-57a7-a1a6-246887f40aef"",""path"":""<Keyboard>/q"",""action"":""MenuTabLeft"",""groups"":""PC;Keyboard""},
  {""id"":""9fd51480-b672-56ae-88e2-8d744a4b4a34"",""path"":""<Gamepad>/leftShoulder"",""action"":""MenuTabLeft"",""groups"":""Gamepad;Switch""},
  {""id"":""1dfa6f99-eea1-5610-89f7-0fac1abfd3d1"",""name"":""2DVector"",""path"":""2DVector"",""action"":""Navigate"",""isComposite"":true},
  {""id"":""252af5e7-b50e-5f36-9a5b-5bd7a9c2288d"",""name"":""up"",""path"":""<Keyboard>/upArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""f41777de-ca9f-5235-9471-4cabe3244649"",""name"":""down"",""path"":""<Keyboard>/downArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""fbdb9abe-b546-5a79-8746-94c38e7302a7"",""name"":""left"",""path"":""<Keyboard>/leftArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""7cbf4cbe-34b4-567c-9ca5-fef5f378b399"",""name"":""right"",""path"":""<Keyboard>/rightArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""1cd8f95d-db48-5e96-afa5-88ee5423ee58"",""name"":""2DVector"",""path"":""2DVector"",""action"":""Navigate"",""isComposite"":true},
  {""id"":""eb2fdc3a-a29a-58e2-b123-acf5715ece25"",""name"":""up"",""path"":""<Keyboard>/w"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""cdaf39e0-95cd-563f-9a2e-6e5ca4dfbde9"",""name"":""down"",""path"":""<Keyboard>/s"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""fd046ec9-09b2-5e59-85e4-82ba44b0e614"",""name"":""left"",""path"":""<Keyboard>/a"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""dfefcb4e-95c0-5515-8f98-9d6e35c1068a"",""name"":""right"",""path"":""<Keyboard>/d"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""id"":""6953de21-3e09-5d12-bb78-6957286e8722"",""path"":""<Gamepad>/leftStick"",""action"":""Navigate"",""groups"":""Gamepad;Switch""},
  {""id"":""1538aaa7-41b8-5388-8151-f408e1e4adb5"",""path"":""<Gamepad>/dpad"",""action"":""Navigate"",""groups"":""Gamepad;Switch""},
  {""id"":""2e8b88b9-b5c2-5926-951e-fc0e6d2c4478"",""path"":""<Mouse>/position"",""action"":""Point"",""groups"":""PC;Mouse""},
  {""id"":""04ec8cf0-bb99-57a5-8e9c-d78c1851b1d2"",""path"":""<Mouse>/leftButton"",""action"":""Click"",""groups"":""PC;Mouse""},
  {""id"":""2a15e989-9723-53d2-8a96-af631716e908"",""path"":""<Mouse>/scroll"",""action"":""ScrollWheel"",""groups"":""PC;Mouse""},
  {""id"":""5ed5ad76-8545-5687-a911-44e05ac531c0"",""path"":""<Mouse>/middleButton"",""action"":""MiddleClick"",""groups"":""PC;Mouse""},
  {""id"":""92535f2f-ae4b-5c8c-be96-77c75c26b49e"",""path"":""<Mouse>/rightButton"",""action"":""RightClick"",""groups"":""PC;Mouse""},
  {""id"":""5d95b34a-969a-53dd-b309-753b6a8f726f"",""path"":""<Keyboard>/space"",""action"":""DialogueAdvance"",""groups"":""PC;Keyboard""},
  {""id"":""5487d8f2-3089-52f7-b93c-bbdac96e863f"",""path"":""<Mouse>/leftButton"",""action"":""DialogueAdvance"",""groups"":""PC;Mouse""},
  {""id"":""35192236-e17a-5117-adce-9f971970d072"",""path"":""<Gamepad>/buttonSouth"",""action"":""DialogueAdvance"",""groups"":""Gamepad;Switch""}
 ]}
],""controlSchemes"":[
 {""name"":""PC"",""bindingGroup"":""PC"",""devices"":[{""devicePath"":""<Keyboard>"",""isOptional"":false,""isOR"":false},{""devicePath"":""<Mouse>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Switch"",""bindingGroup"":""Switch"",""devices"":[{""devicePath"":""<Gamepad>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Keyboard"",""bindingGroup"":""Keyboard"",""devices"":[{""devicePath"":""<Keyboard>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Mouse"",""bindingGroup"":""Mouse"",""devices"":[{""devicePath"":""<Mouse>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Gamepad"",""bindingGroup"":""Gamepad"",""devices"":[{""devicePath"":""<Gamepad>"",""isOptional"":false,""isOR"":false}]}
]}");
        // throwIfNotFound makes a map or action renamed in the JSON throw during construction
        // rather than leave a null field; names here and in the JSON must change together.
        m_Gameplay = asset.FindActionMap("Gameplay", throwIfNotFound: true);
        m_Gameplay_Jump = m_Gameplay.FindAction("Jump", throwIfNotFound: true);
        m_Gameplay_FireCard = m_Gameplay.FindAction("FireCard", throwIfNotFound: true);
        m_Gameplay_FireCardAlt = m_Gameplay.FindAction("FireCardAlt", throwIfNotFound: true);
        m_Gameplay_SwapCard = m_Gameplay.FindAction("SwapCard", throwIfNotFound: true);
        // Move combines the WASD composite and the left stick into one Vector2 value.
        m_Gameplay_Move = m_Gameplay.FindAction("Move", throwIfNotFound: true);
        m_Gameplay_Look = m_Gameplay.FindAction("Look", throwIfNotFound: true);
        m_Gameplay_GyroOrientation = m_Gameplay.FindAction("GyroOrientation", throwIfNotFound: true);
        m_Gameplay_GyroDisable = m_Gameplay.FindAction("GyroDisable", throwIfNotFound: true);
        m_Gameplay_Restart = m_Gameplay.FindAction("Restart", throwIfNotFound: true);
        // Some UI bindings reuse Gameplay controls: E is both SwapCard and MenuTabRight, Space
        // both Jump and DialogueAdvance, the left mouse button FireCard, Click and
        // DialogueAdvance, and the gamepad north button SwapCard and Leaderboards. Enabling only
        // the map in use keeps one press from driving both.
        m_UI = asset.FindActionMap("UI", throwIfNotFound: true);
        m_UI_Submit = m_UI.FindAction("Submit", throwIfNotFound: true);
        m_UI_Cancel = m_UI.FindAction("Cancel", throwIfNotFound: true);
        m_UI_Start = m_UI.FindAction("Start", throwIfNotFound: true);
        m_UI_Pause = m_UI.FindAction("Pause", throwIfNotFound: true);
        m_UI_Leaderboards = m_UI.FindAction("Leaderboards", throwIfNotFound: true);
        m_UI_DialogueFastForward = m_UI.FindAction("DialogueFastForward", throwIfNotFound: true);
        m_UI_MenuTabRight = m_UI.FindAction("MenuTabRight", throwIfNotFound: true);
        m_UI_MenuTabLeft = m_UI.FindAction("MenuTabLeft", throwIfNotFound: true);
        m_UI_Navigate = m_UI.FindAction("Navigate", throwIfNotFound: true);
        m_UI_Point = m_UI.FindAction("Point", throwIfNotFound: true);
        m_UI_Click = m_UI.FindAction("Click", throwIfNotFound: true);
        m_UI_ScrollWheel = m_UI.FindAction("ScrollWheel", throwIfNotFound: true);
        m_UI_MiddleClick = m_UI.FindAction("MiddleClick", throwIfNotFound: true);
        m_UI_RightClick = m_UI.FindAction("RightClick", throwIfNotFound: true);
        m_UI_DialogueAdvance = m_UI.FindAction("DialogueAdvance", throwIfNotFound: true);
    }

    /// <summary>
    /// The same asset the fields point into; changes made on it, such as enabling or a binding
    /// mask, show up through every wrapper member.
    /// </summary>
    public InputActionAsset asset
    {
        get { return m_Asset; }
    }

    /// <summary>
    /// Destroys the asset through UnityEngine.Object.Destroy, which Unity carries out later in the
    /// current frame; the cached map and action fields are not cleared and refer to the destroyed
    /// asset afterwards.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// Forwards to the asset's binding mask; a mask such as InputBinding.MaskByGroup("Gamepad")
    /// leaves only bindings whose groups include Gamepad active, across both maps. null removes the
    /// mask.
    /// </summary>
    public InputBinding? bindingMask
    {
        get { return asset.bindingMask; }
        set { asset.bindingMask = value; }
    }

    /// <summary>
    /// Forwards to the asset's device restriction; null lets the actions bind to any matching
    /// device.
    /// </summary>
    public ReadOnlyArray<InputDevice>? devices
    {
        get { return asset.devices; }
        set { asset.devices = value; }
    }

    /// <summary>
    /// The five schemes from the JSON in their declared order: PC, Switch, Keyboard, Mouse,
    /// Gamepad.
    /// </summary>
    public ReadOnlyArray<InputControlScheme> controlSchemes
    {
        get { return asset.controlSchemes; }
    }

    /// <summary>
    /// True when the action belongs to this asset, in either map.
    /// </summary>
    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    /// <summary>
    /// Enumerates the actions of both maps through the asset.
    /// </summary>
    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    /// <summary>
    /// Non-generic form required by IEnumerable; delegates to the generic enumerator.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Enables both maps at once; use Gameplay.Enable or UI.Enable to switch a single map.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disables both maps; an action in progress gets a canceled callback as it is disabled.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// All bindings of both maps, composites and their parts included.
    /// </summary>
    public IEnumerable<InputBinding> bindings
    {
        get { return asset.bindings; }
    }

    /// <summary>
    /// Searches both maps by name or id; with throwIfNotFound false a missing action returns null.
    /// </summary>
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    /// <summary>
    /// Returns the index of the first binding matching the mask and outputs its action, or -1 when
    /// none matches.
    /// </summary>
    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    /// <summary>
    /// Returns a new view struct on each read; it holds only the wrapper reference, so every copy
    /// sees and changes the same map and callback field.
    /// </summary>
    public GameplayActions Gameplay
    {
        get { return new GameplayActions(this); }
    }

    public UIActions UI
    {
        get { return new UIActions(this); }
    }

    /// <summary>
    /// Looks the scheme up by name on first read and caches its index; later reads index
    /// controlSchemes directly. The Switch, Keyboard, Mouse and Gamepad properties below work the
    /// same way.
    /// </summary>
    public InputControlScheme PCScheme
    {
        get
        {
            if (m_PCSchemeIndex == -1)
            {
                m_PCSchemeIndex = asset.FindControlSchemeIndex("PC");
            }
            return asset.controlSchemes[m_PCSchemeIndex];
        }
    }

    public InputControlScheme SwitchScheme
    {
        get
        {
            if (m_SwitchSchemeIndex == -1)
            {
                m_SwitchSchemeIndex = asset.FindControlSchemeIndex("Switch");
            }
            return asset.controlSchemes[m_SwitchSchemeIndex];
        }
    }

    public InputControlScheme KeyboardScheme
    {
        get
        {
            if (m_KeyboardSchemeIndex == -1)
            {
                m_KeyboardSchemeIndex = asset.FindControlSchemeIndex("Keyboard");
            }
            return asset.controlSchemes[m_KeyboardSchemeIndex];
        }
    }

    public InputControlScheme MouseScheme
    {
        get
        {
            if (m_MouseSchemeIndex == -1)
            {
                m_MouseSchemeIndex = asset.FindControlSchemeIndex("Mouse");
            }
            return asset.controlSchemes[m_MouseSchemeIndex];
        }
    }

    public InputControlScheme GamepadScheme
    {
        get
        {
            if (m_GamepadSchemeIndex == -1)
            {
                m_GamepadSchemeIndex = asset.FindControlSchemeIndex("Gamepad");
            }
            return asset.controlSchemes[m_GamepadSchemeIndex];
        }
    }

    /// <summary>
    /// Subscribes one handler to the started, performed and canceled events, so a receiver gets
    /// every phase through the same method and tells them apart by context.phase.
    /// </summary>
    static void Attach(InputAction action, Action<InputAction.CallbackContext> callback)
    {
        action.started += callback;
        action.performed += callback;
        action.canceled += callback;
    }

    /// <summary>
    /// Removal matches by delegate equality, which for a method group means the same target object
    /// and method, so passing previous.OnJump removes what Attach added for that receiver.
    /// </summary>
    static void Detach(InputAction action, Action<InputAction.CallbackContext> callback)
    {
        action.started -= callback;
        action.performed -= callback;
        action.canceled -= callback;
    }

    /// <summary>
    /// Lightweight view over the Gameplay fields of one NWControls; copying it copies only the
    /// wrapper reference.
    /// </summary>
    public struct GameplayActions
    {
        /// <summary>
        /// The only state the view holds; in a default-constructed struct it is null, and every
        /// member then throws a NullReferenceException.
        /// </summary>
        public NWControls m_Wrapper;

        public GameplayActions(NWControls wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction Jump { get { return m_Wrapper.m_Gameplay_Jump; } }
        public InputAction FireCard { get { return m_Wrapper.m_Gameplay_FireCard; } }
        public InputAction FireCardAlt { get { return m_Wrapper.m_Gameplay_FireCardAlt; } }
        public InputAction SwapCard { get { return m_Wrapper.m_Gameplay_SwapCard; } }
        public InputAction Move { get { return m_Wrapper.m_Gameplay_Move; } }
        public InputAction Look { get { return m_Wrapper.m_Gameplay_Look; } }
        public InputAction GyroOrientation { get { return m_Wrapper.m_Gameplay_GyroOrientation; } }
        public InputAction GyroDisable { get { return m_Wrapper.m_Gameplay_GyroDisable; } }
        public InputAction Restart { get { return m_Wrapper.m_Gameplay_Restart; } }

        /// <summary>
        /// The underlying Gameplay map, shared by every copy of this struct.
        /// </summary>
        public InputActionMap Get()
        {
            return m_Wrapper.m_Gameplay;
        }

        /// <summary>
        /// Enables only the Gameplay map, leaving the UI map as it is.
        /// </summary>
        public void Enable()
        {
            Get().Enable();
        }

        /// <summary>
        /// Disables only the Gameplay map; attached handlers stay subscribed and fire again after
        /// Enable.
        /// </summary>
        public void Disable()
        {
            Get().Disable();
        }

        /// <summary>
        /// Reports the Gameplay map's own enabled state, independent of the UI map.
        /// </summary>
        public bool enabled
        {
            get { return Get().enabled; }
        }

        /// <summary>
        /// Lets a GameplayActions value be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(GameplayActions set)
        {
            return set.Get();
        }

        /// <summary>
        /// Swaps the receiver: detaches every handler of the stored receiver, stores the new one,
        /// then attaches its handlers. Passing null only detaches. Passing the receiver already
        /// stored detaches and re-attaches it, so its handlers are never doubled. Detaching relies
        /// on the stored field, so handlers subscribed by hand are outside this bookkeeping.
        /// </summary>
        public void SetCallbacks(IGameplayActions instance)
        {
            IGameplayActions previous = m_Wrapper.m_GameplayActionsCallbackInterface;
            if (previous != null)
            {
                Detach(Jump, previous.OnJump);
                Detach(FireCard, previous.OnFireCard);
                Detach(FireCardAlt, previous.OnFireCardAlt);
                Detach(SwapCard, previous.OnSwapCard);
                Detach(Move, previous.OnMove);
                Detach(Look, previous.OnLook);
                Detach(GyroOrientation, previous.OnGyroOrientation);
                Detach(GyroDisable, previous.OnGyroDisable);
                Detach(Restart, previous.OnRestart);
            }

            // Stored before attaching, so the next call detaches exactly this receiver.
            m_Wrapper.m_GameplayActionsCallbackInterface = instance;
            if (instance != null)
            {
                Attach(Jump, instance.OnJump);
                Attach(FireCard, instance.OnFireCard);
                Attach(FireCardAlt, instance.OnFireCardAlt);
                Attach(SwapCard, instance.OnSwapCard);
                Attach(Move, instance.OnMove);
                Attach(Look, instance.OnLook);
                Attach(GyroOrientation, instance.OnGyroOrientation);
                Attach(GyroDisable, instance.OnGyroDisable);
                Attach(Restart, instance.OnRestart);
            }
        }
    }

    /// <summary>
    /// Same kind of view as GameplayActions, over the UI map's fifteen actions.
    /// </summary>
    public struct UIActions
    {
        public NWControls m_Wrapper;

        public UIActions(NWControls wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction Submit { get { return m_Wrapper.m_UI_Submit; } }
        public InputAction Cancel { get { return m_Wrapper.m_UI_Cancel; } }
        public InputAction Start { get { return m_Wrapper.m_UI_Start; } }
        public InputAction Pause { get { return m_Wrapper.m_UI_Pause; } }
        public InputAction Leaderboards { get { return m_Wrapper.m_UI_Leaderboards; } }
        public InputAction DialogueFastForward { get { return m_Wrapper.m_UI_DialogueFastForward; } }
        public InputAction MenuTabRight { get { return m_Wrapper.m_UI_MenuTabRight; } }
        public InputAction MenuTabLeft { get { return m_Wrapper.m_UI_MenuTabLeft; } }
        public InputAction Navigate { get { return m_Wrapper.m_UI_Navigate; } }
        public InputAction Point { get { return m_Wrapper.m_UI_Point; } }
        public InputAction Click { get { return m_Wrapper.m_UI_Click; } }
        public InputAction ScrollWheel { get { return m_Wrapper.m_UI_ScrollWheel; } }
        public InputAction MiddleClick { get { return m_Wrapper.m_UI_MiddleClick; } }
        public InputAction RightClick { get { return m_Wrapper.m_UI_RightClick; } }
        public InputAction DialogueAdvance { get { return m_Wrapper.m_UI_DialogueAdvance; } }

        public InputActionMap Get()
        {
            return m_Wrapper.m_UI;
        }

        /// <summary>
        /// Enables only the UI map, so gameplay input can stay off while it is in use.
        /// </summary>
        public void Enable()
        {
            Get().Enable();
        }

        public void Disable()
        {
            Get().Disable();
        }

        /// <summary>
        /// Reports the UI map's own enabled state.
        /// </summary>
        public bool enabled
        {
            get { return Get().enabled; }
        }

        /// <summary>
        /// Lets a UIActions value be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(UIActions set)
        {
            return set.Get();
        }

        /// <summary>
        /// Same detach, store and attach sequence as GameplayActions.SetCallbacks, over the fifteen
        /// UI actions and the UI receiver field.
        /// </summary>
        public void SetCallbacks(IUIActions instance)
        {
            IUIActions previous = m_Wrapper.m_UIActionsCallbackInterface;
            if (previous != null)
            {
                Detach(Submit, previous.OnSubmit);
                Detach(Cancel, previous.OnCancel);
                Detach(Start, previous.OnStart);
                Detach(Pause, previous.OnPause);
                Detach(Leaderboards, previous.OnLeaderboards);
                Detach(DialogueFastForward, previous.OnDialogueFastForward);
                Detach(MenuTabRight, previous.OnMenuTabRight);
                Detach(MenuTabLeft, previous.OnMenuTabLeft);
                Detach(Navigate, previous.OnNavigate);
                Detach(Point, previous.OnPoint);
                Detach(Click, previous.OnClick);
                Detach(ScrollWheel, previous.OnScrollWheel);
                Detach(MiddleClick, previous.OnMiddleClick);
                Detach(RightClick, previous.OnRightClick);
                Detach(DialogueAdvance, previous.OnDialogueAdvance);
            }

            m_Wrapper.m_UIActionsCallbackInterface = instance;
            if (instance != null)
            {
                Attach(Submit, instance.OnSubmit);
                Attach(Cancel, instance.OnCancel);
                Attach(Start, instance.OnStart);
                Attach(Pause, instance.OnPause);
                Attach(Leaderboards, instance.OnLeaderboards);
                Attach(DialogueFastForward, instance.OnDialogueFastForward);
                Attach(MenuTabRight, instance.OnMenuTabRight);
                Attach(MenuTabLeft, instance.OnMenuTabLeft);
                Attach(Navigate, instance.OnNavigate);
                Attach(Point, instance.OnPoint);
                Attach(Click, instance.OnClick);
                Attach(ScrollWheel, instance.OnScrollWheel);
                Attach(MiddleClick, instance.OnMiddleClick);
                Attach(RightClick, instance.OnRightClick);
                Attach(DialogueAdvance, instance.OnDialogueAdvance);
            }
        }
    }

    /// <summary>
    /// Implemented by a Gameplay receiver; once attached through GameplayActions.SetCallbacks, each
    /// method is called for the started, performed and canceled events of its action.
    /// </summary>
    public interface IGameplayActions
    {
        void OnJump(InputAction.CallbackContext context);
        void OnFireCard(InputAction.CallbackContext context);
        void OnFireCardAlt(InputAction.CallbackContext context);
        void OnSwapCard(InputAction.CallbackContext context);
        void OnMove(InputAction.CallbackContext context);
        void OnLook(InputAction.CallbackContext context);
        void OnGyroOrientation(InputAction.CallbackContext context);
        void OnGyroDisable(InputAction.CallbackContext context);
        void OnRestart(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Implemented by a UI receiver; its handlers are attached and detached the same way through
    /// UIActions.SetCallbacks.
    /// </summary>
    public interface IUIActions
    {
        void OnSubmit(InputAction.CallbackContext context);
        void OnCancel(InputAction.CallbackContext context);
        void OnStart(InputAction.CallbackContext context);
        void OnPause(InputAction.CallbackContext context);
        void OnLeaderboards(InputAction.CallbackContext context);
        void OnDialogueFastForward(InputAction.CallbackContext context);
        void OnMenuTabRight(InputAction.CallbackContext context);
        void OnMenuTabLeft(InputAction.CallbackContext context);
        void OnNavigate(InputAction.CallbackContext context);
        void OnPoint(InputAction.CallbackContext context);
        void OnClick(InputAction.CallbackContext context);
        void OnScrollWheel(InputAction.CallbackContext context);
        void OnMiddleClick(InputAction.CallbackContext context);
        void OnRightClick(InputAction.CallbackContext context);
        void OnDialogueAdvance(InputAction.CallbackContext context);
    }
}
