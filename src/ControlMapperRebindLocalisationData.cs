/*
 * Asset mapping device classes and action names to localization keys for a rebinding screen. Each
 * device has a rebind prompt, an axis-only prompt and a column heading, and each action has one
 * key. Unknown devices get an empty string and unknown actions get null from GetActionKey.
 * GetActionSubBindingKey falls back to the raw action name whenever no specific key applies.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ControlMapperRebindLocalisationData.asset", menuName = "Input/Control Mapper Rebind Localisation Data")]
public class ControlMapperRebindLocalisationData : ScriptableObject
{
    public string KeyboardRebindMessageKey;
    public string MouseRebindMessageKey;
    public string GamepadRebindMessageKey;
    public string KeyboardAxisOnlyRebindMessageKey;
    public string MouseAxisOnlyRebindMessageKey;
    public string GamepadAxisOnlyRebindMessageKey;

    public string ActionsColumnKey;
    public string KeyboardColumnKey;
    public string MouseColumnKey;
    public string GamepadColumnKey;

    public string ActionJumpKey;
    public string ActionFireCardKey, ActionFireCardAltKey, ActionAutoAimKey, ActionSwapCardKey;
    public string ActionRestartKey,ActionMoveKey, ActionMoveForwardKey,ActionMoveBackKey, ActionMoveLeftKey, ActionMoveRightKey;
    public string ActionLookKey, ActionLookUpKey, ActionLookDownKey, ActionLookLeftKey, ActionLookRightKey;
    public string ActionGyroDisable;

    public string GetRebindMessageKey(GameInput.InputDeviceClass inputDevice)
    {
        // Only keyboard, mouse and gamepad are mapped, and any other class returns an empty key
        // rather than null.
        return inputDevice switch
        {
            GameInput.InputDeviceClass.Keyboard => KeyboardRebindMessageKey,
            GameInput.InputDeviceClass.Mouse => MouseRebindMessageKey,
            GameInput.InputDeviceClass.Gamepad => GamepadRebindMessageKey,
            _ => ""
        };
    }

    public string GetAxisOnlyRebindMessageKey(GameInput.InputDeviceClass inputDevice)
    {
        return inputDevice switch
        {
            GameInput.InputDeviceClass.Keyboard => KeyboardAxisOnlyRebindMessageKey,
            GameInput.InputDeviceClass.Mouse => MouseAxisOnlyRebindMessageKey,
            GameInput.InputDeviceClass.Gamepad => GamepadAxisOnlyRebindMessageKey,
            _ => ""
        };
    }

    public string GetColumnKey(GameInput.InputDeviceClass inputDevice)
    {
        return inputDevice switch
        {
            GameInput.InputDeviceClass.Keyboard => KeyboardColumnKey,
            GameInput.InputDeviceClass.Mouse => MouseColumnKey,
            GameInput.InputDeviceClass.Gamepad => GamepadColumnKey,
            _ => ""
        };
    }

    public string GetActionKey(string actionName)
    {
        // Names must match exactly, case included. StartRotateCamera shares the Look key, and the
        // gyro entry matches the literal name ActionGyroDisable.
        return actionName switch
        {
            "Jump" => ActionJumpKey,
            "FireCard" => ActionFireCardKey,
            "FireCardAlt" => ActionFireCardAltKey,
            "AutoAim" => ActionAutoAimKey,
            "SwapCard" => ActionSwapCardKey,
            "Restart" => ActionRestartKey,
            "Move" => ActionMoveKey,
            "Move_Forward" => ActionMoveForwardKey,
            "Move_Back" => ActionMoveBackKey,
            "Move_Left" => ActionMoveLeftKey,
            "Move_Right" => ActionMoveRightKey,
            "Look" => ActionLookKey,
            "StartRotateCamera" => ActionLookKey,
            "Look_Up" => ActionLookUpKey,
            "Look_Down" => ActionLookDownKey,
            "Look_Left" => ActionLookLeftKey,
            "Look_Right" => ActionLookRightKey,
            "ActionGyroDisable" => ActionGyroDisable,
            _ => null
        };
    }

    public string GetActionSubBindingKey(string actionName, int bindingIndex)
    {
        string actionKey = GetActionKey(actionName);
        // Null and empty keys are treated alike. An unmapped action, or a mapped one with a blank
        // key field, logs a warning and returns the action name itself.
        if (string.IsNullOrEmpty(actionKey))
        {
            Debug.LogWarning($"{actionName} isn't currently localised, please add entry to {nameof(ControlMapperRebindLocalisationData)}.");
            return actionName;
        }
        switch (actionName)
        {
            case "Move":
                // Only Move has per-part keys, indexed 0 forward, 1 back, 2 left, 3 right.
                // Example: index 2 gives the Move_Left key, while index 4 gives the Move key.
                return bindingIndex switch
                {
                    0 => ActionMoveForwardKey,
                    1 => ActionMoveBackKey,
                    2 => ActionMoveLeftKey,
                    3 => ActionMoveRightKey,
                    _ => actionKey
                };
        }

        // Every other mapped action returns its key from GetActionKey.
        return actionKey;
    }
}
