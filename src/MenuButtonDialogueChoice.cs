/*
 * Shows one Ink dialogue choice as a lockable button and hands the choice back to its
 * MenuDialogueStage when pressed. Setup stores the choice's index and a clear flag, then SetChoice
 * decides how the label gets its text from markers inside the choice text.
 */
using System;
using Ink.Runtime;
using TMPro;
using UnityEngine;

public class MenuButtonDialogueChoice : MenuButtonLockable
{
    public TextMeshProUGUI _text;
    public TorvaBexLocalizedText _localizedText;
    public Choice _choice;
    public MenuDialogueStage _stage;
    public const string LOCKED_STRING = "<choice_locked>";
    public const string LOC_KEY_STRING = "<loc_key=";

    public void SetChoice(MenuDialogueStage stage, Choice c)
    {
        _stage = stage;
        _choice = c;

        // A locked choice stores the stage and choice but leaves the label untouched, so the text
        // shown earlier stays.
        if (c.text.Contains("<choice_locked>"))
        {
            return;
        }

        if (c.text.Contains("<loc_key="))
        {
            // With a loc_key marker the raw Ink text is not copied in; the localized text
            // component drives the label instead.
            _localizedText.overrideText = false;
        }
        else
        {
            _text.text = c.text;
        }
    }

    public int _index;
    public bool _clearDialogue;

    public void Setup(int index, Choice c, bool clearDialogue, MenuDialogueStage stage)
    {
        _index = index;
        _clearDialogue = clearDialogue;
        SetChoice(stage, c);
    }

    public void EnableButton() => _button.interactable = true;

    public void DisableButton() => _button.interactable = false;

    public void OnPressButton() => _stage.OnSelectChoice(_choice);
}
