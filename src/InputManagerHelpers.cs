/*
 * Input helpers for the menus: the scene's PlayerInput (whose actions the menus read by name)
 * and the sprite name of the control an action is bound to, on the gamepad or the keyboard and
 * mouse, for button prompts.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public static class InputManagerHelpers
{
	static UnityEngine.InputSystem.PlayerInput s_playerInput;

	public static UnityEngine.InputSystem.PlayerInput PlayerInput
	{
		get
		{
			if (s_playerInput == null)
				s_playerInput = Object.FindObjectOfType<UnityEngine.InputSystem.PlayerInput>();
			return s_playerInput;
		}
	}

	// The first binding of the action on the wanted device kind, as "<device>_<control>" (e.g. "Gamepad_buttonSouth").
	public static string GetActionIconName(InputAction action, bool gamepad)
	{
		foreach (InputBinding binding in action.bindings)
		{
			string path = binding.effectivePath;
			if (string.IsNullOrEmpty(path) || binding.isComposite || path.StartsWith("<Gamepad>") != gamepad)
				continue;
			int close = path.IndexOf('>');
			return close < 0 ? path : path.Substring(1, close - 1) + "_" + path.Substring(close + 2).Replace('/', '_');
		}
		return "";
	}
}
