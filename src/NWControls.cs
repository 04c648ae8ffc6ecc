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
