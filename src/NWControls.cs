using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public class NWControls : IInputActionCollection2, IInputActionCollection, IEnumerable<InputAction>, IEnumerable, IDisposable
{
    public readonly InputActionAsset m_Asset;

    public readonly InputActionMap m_Gameplay;
    public IGameplayActions m_GameplayActionsCallbackInterface;
    public readonly InputAction m_Gameplay_Jump;
    public readonly InputAction m_Gameplay_FireCard;
    public readonly InputAction m_Gameplay_FireCardAlt;
    public readonly InputAction m_Gameplay_SwapCard;
    public readonly InputAction m_Gameplay_Move;
    public readonly InputAction m_Gameplay_Look;
    public readonly InputAction m_Gameplay_GyroOrientation;
    public readonly InputAction m_Gameplay_GyroDisable;
    public readonly InputAction m_Gameplay_Restart;

    public readonly InputActionMap m_UI;
    public IUIActions m_UIActionsCallbackInterface;
    public readonly InputAction m_UI_Submit;
    public readonly InputAction m_UI_Cancel;
    public readonly InputAction m_UI_Start;
    public readonly InputAction m_UI_Pause;
    public readonly InputAction m_UI_Leaderboards;
    public readonly InputAction m_UI_DialogueFastForward;
    public readonly InputAction m_UI_MenuTabRight;
    public readonly InputAction m_UI_MenuTabLeft;
    public readonly InputAction m_UI_Navigate;
    public readonly InputAction m_UI_Point;
    public readonly InputAction m_UI_Click;
    public readonly InputAction m_UI_ScrollWheel;
    public readonly InputAction m_UI_MiddleClick;
    public readonly InputAction m_UI_RightClick;
    public readonly InputAction m_UI_DialogueAdvance;

    public int m_PCSchemeIndex = -1;
    public int m_SwitchSchemeIndex = -1;
    public int m_KeyboardSchemeIndex = -1;
    public int m_MouseSchemeIndex = -1;
    public int m_GamepadSchemeIndex = -1;

    // Builds the action asset (the game's default bindings for keyboard and mouse, and gamepad) and
    // takes its maps and actions.
    public NWControls()
    {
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
  {""path"":""<Keyboard>/space"",""action"":""Jump"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonSouth"",""action"":""Jump"",""groups"":""Gamepad;Switch""},
  {""path"":""<Mouse>/leftButton"",""action"":""FireCard"",""groups"":""PC;Mouse""},
  {""path"":""<Gamepad>/rightTrigger"",""action"":""FireCard"",""groups"":""Gamepad;Switch""},
  {""path"":""<Mouse>/rightButton"",""action"":""FireCardAlt"",""groups"":""PC;Mouse""},
  {""path"":""<Gamepad>/leftTrigger"",""action"":""FireCardAlt"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/e"",""action"":""SwapCard"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonNorth"",""action"":""SwapCard"",""groups"":""Gamepad;Switch""},
  {""name"":""2DVector"",""path"":""2DVector"",""action"":""Move"",""isComposite"":true},
  {""name"":""up"",""path"":""<Keyboard>/w"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""down"",""path"":""<Keyboard>/s"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""left"",""path"":""<Keyboard>/a"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""right"",""path"":""<Keyboard>/d"",""action"":""Move"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""path"":""<Gamepad>/leftStick"",""action"":""Move"",""groups"":""Gamepad;Switch""},
  {""path"":""<Mouse>/delta"",""action"":""Look"",""groups"":""PC;Mouse""},
  {""path"":""<Gamepad>/rightStick"",""action"":""Look"",""groups"":""Gamepad;Switch""},
  {""path"":""<Gamepad>/rightStick"",""action"":""GyroOrientation"",""groups"":""Gamepad;Switch""},
  {""path"":""<Gamepad>/rightStickPress"",""action"":""GyroDisable"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/r"",""action"":""Restart"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/select"",""action"":""Restart"",""groups"":""Gamepad;Switch""}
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
  {""path"":""<Keyboard>/enter"",""action"":""Submit"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonSouth"",""action"":""Submit"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/escape"",""action"":""Cancel"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonEast"",""action"":""Cancel"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/enter"",""action"":""Start"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/start"",""action"":""Start"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/escape"",""action"":""Pause"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/start"",""action"":""Pause"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/tab"",""action"":""Leaderboards"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonNorth"",""action"":""Leaderboards"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/leftCtrl"",""action"":""DialogueFastForward"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/buttonWest"",""action"":""DialogueFastForward"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/e"",""action"":""MenuTabRight"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/rightShoulder"",""action"":""MenuTabRight"",""groups"":""Gamepad;Switch""},
  {""path"":""<Keyboard>/q"",""action"":""MenuTabLeft"",""groups"":""PC;Keyboard""},
  {""path"":""<Gamepad>/leftShoulder"",""action"":""MenuTabLeft"",""groups"":""Gamepad;Switch""},
  {""name"":""2DVector"",""path"":""2DVector"",""action"":""Navigate"",""isComposite"":true},
  {""name"":""up"",""path"":""<Keyboard>/upArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""down"",""path"":""<Keyboard>/downArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""left"",""path"":""<Keyboard>/leftArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""right"",""path"":""<Keyboard>/rightArrow"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""2DVector"",""path"":""2DVector"",""action"":""Navigate"",""isComposite"":true},
  {""name"":""up"",""path"":""<Keyboard>/w"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""down"",""path"":""<Keyboard>/s"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""left"",""path"":""<Keyboard>/a"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""name"":""right"",""path"":""<Keyboard>/d"",""action"":""Navigate"",""groups"":""PC;Keyboard"",""isPartOfComposite"":true},
  {""path"":""<Gamepad>/leftStick"",""action"":""Navigate"",""groups"":""Gamepad;Switch""},
  {""path"":""<Gamepad>/dpad"",""action"":""Navigate"",""groups"":""Gamepad;Switch""},
  {""path"":""<Mouse>/position"",""action"":""Point"",""groups"":""PC;Mouse""},
  {""path"":""<Mouse>/leftButton"",""action"":""Click"",""groups"":""PC;Mouse""},
  {""path"":""<Mouse>/scroll"",""action"":""ScrollWheel"",""groups"":""PC;Mouse""},
  {""path"":""<Mouse>/middleButton"",""action"":""MiddleClick"",""groups"":""PC;Mouse""},
  {""path"":""<Mouse>/rightButton"",""action"":""RightClick"",""groups"":""PC;Mouse""},
  {""path"":""<Keyboard>/space"",""action"":""DialogueAdvance"",""groups"":""PC;Keyboard""},
  {""path"":""<Mouse>/leftButton"",""action"":""DialogueAdvance"",""groups"":""PC;Mouse""},
  {""path"":""<Gamepad>/buttonSouth"",""action"":""DialogueAdvance"",""groups"":""Gamepad;Switch""}
 ]}
],""controlSchemes"":[
 {""name"":""PC"",""bindingGroup"":""PC"",""devices"":[{""devicePath"":""<Keyboard>"",""isOptional"":false,""isOR"":false},{""devicePath"":""<Mouse>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Switch"",""bindingGroup"":""Switch"",""devices"":[{""devicePath"":""<Gamepad>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Keyboard"",""bindingGroup"":""Keyboard"",""devices"":[{""devicePath"":""<Keyboard>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Mouse"",""bindingGroup"":""Mouse"",""devices"":[{""devicePath"":""<Mouse>"",""isOptional"":false,""isOR"":false}]},
 {""name"":""Gamepad"",""bindingGroup"":""Gamepad"",""devices"":[{""devicePath"":""<Gamepad>"",""isOptional"":false,""isOR"":false}]}
]}");
        m_Gameplay = asset.FindActionMap("Gameplay", throwIfNotFound: true);
        m_Gameplay_Jump = m_Gameplay.FindAction("Jump", throwIfNotFound: true);
        m_Gameplay_FireCard = m_Gameplay.FindAction("FireCard", throwIfNotFound: true);
        m_Gameplay_FireCardAlt = m_Gameplay.FindAction("FireCardAlt", throwIfNotFound: true);
        m_Gameplay_SwapCard = m_Gameplay.FindAction("SwapCard", throwIfNotFound: true);
        m_Gameplay_Move = m_Gameplay.FindAction("Move", throwIfNotFound: true);
        m_Gameplay_Look = m_Gameplay.FindAction("Look", throwIfNotFound: true);
        m_Gameplay_GyroOrientation = m_Gameplay.FindAction("GyroOrientation", throwIfNotFound: true);
        m_Gameplay_GyroDisable = m_Gameplay.FindAction("GyroDisable", throwIfNotFound: true);
        m_Gameplay_Restart = m_Gameplay.FindAction("Restart", throwIfNotFound: true);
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

    public InputActionAsset asset
    {
        get { return m_Asset; }
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    public InputBinding? bindingMask
    {
        get { return asset.bindingMask; }
        set { asset.bindingMask = value; }
    }

    public ReadOnlyArray<InputDevice>? devices
    {
        get { return asset.devices; }
        set { asset.devices = value; }
    }

    public ReadOnlyArray<InputControlScheme> controlSchemes
    {
        get { return asset.controlSchemes; }
    }

    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Enable()
    {
        asset.Enable();
    }

    public void Disable()
    {
        asset.Disable();
    }

    public IEnumerable<InputBinding> bindings
    {
        get { return asset.bindings; }
    }

    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    public GameplayActions Gameplay
    {
        get { return new GameplayActions(this); }
    }

    public UIActions UI
    {
        get { return new UIActions(this); }
    }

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

    static void Attach(InputAction action, Action<InputAction.CallbackContext> callback)
    {
        action.started += callback;
        action.performed += callback;
        action.canceled += callback;
    }

    static void Detach(InputAction action, Action<InputAction.CallbackContext> callback)
    {
        action.started -= callback;
        action.performed -= callback;
        action.canceled -= callback;
    }

    public struct GameplayActions
    {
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

        public InputActionMap Get()
        {
            return m_Wrapper.m_Gameplay;
        }

        public void Enable()
        {
            Get().Enable();
        }

        public void Disable()
        {
            Get().Disable();
        }

        public bool enabled
        {
            get { return Get().enabled; }
        }

        public static implicit operator InputActionMap(GameplayActions set)
        {
            return set.Get();
        }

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

        public void Enable()
        {
            Get().Enable();
        }

        public void Disable()
        {
            Get().Disable();
        }

        public bool enabled
        {
            get { return Get().enabled; }
        }

        public static implicit operator InputActionMap(UIActions set)
        {
            return set.Get();
        }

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
