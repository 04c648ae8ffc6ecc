using System.Collections;
using System.Collections.Generic;
using Febucci.UI;
using Ink.Runtime;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used by CharacterPage to display dialogue. Handles reading the line of dialogue as well as posting Ink events for it.
/// </summary>
public class MenuDialogueBox : MonoBehaviour
{
    /// <summary>
    /// The unique name of this dialogue box.
    /// </summary>
    public string dialogueBoxID;

    /// <summary>
    /// Used to read the dialogue text.
    /// </summary>
    public Febucci.UI.TextAnimator _textAnimator;
    /// <summary>
    /// Used to define behaviour on focus, in particular sounds played when known words/phrases trigger.
    /// </summary>
    public NWTextAnimatorPlayer _textAnimatorPlayer;

    /// <summary>
    /// The text that will be displayed for the dialogue, when it's read.
    /// </summary>
    public TMPro.TextMeshProUGUI _dialogueText;
    public AxKLocalizedText _dialogueText_Localized;
    /// <summary>
    /// The text that will display the name of the actor currently speaking.
    /// </summary>
    public TMPro.TextMeshProUGUI _actorNameText;
    public AxKLocalizedText _actorNameText_Localized;
    /// <summary>
    /// The Animator for the actor name obscurer panel.
    /// </summary>
    public Animator _actorNameAnimator;
    /// <summary>
    /// The unique ID for the bool the animator names make visible.
    /// </summary>
    public const string ACTORNAME_BOOL_VISIBLE = "VISIBLE";
    /// <summary>
    /// Whether to play the actor name obscurer panel stuff every time the speaking actor changes.
    /// </summary>
    public bool _actorNameAnimatesEveryTimeActorChanges = false;

    /// <summary>
    /// The Animator for the dialogue portion.
    /// </summary>
    public Animator dialogueBoxAnimator;
    /// <summary>
    /// The unique ID for the bool the animator makes visible.
    /// </summary>
    public const string ANIM_BOOL_VISIBLE = "VISIBLE";
    /// <summary>
    /// The unique ID for the state the animator enters when hidden.
    /// </summary>
    public const string ANIM_STATE_HIDDEN = "HIDDEN";
    /// <summary>
    /// The unique ID for the state the animator enters when visible.
    /// </summary>
    public const string ANIM_STATE_VISIBLE = "VISIBLE";
    /// <summary>
    /// The unique ID for the trigger the animator uses to the box briefly grow taller, such as when text is updated.
    /// </summary>
    public const string ANIM_TRIGGER_BOUNCE = "BOUNCE";

    /// <summary>
    /// The unique ID for the bool to make "Press Y to Continue" visible.
    /// </summary>
    public const string CONTINUE_BOOL_VISIBLE = "VISIBLE";
    /// <summary>
    /// The unique ID for the state the animator displays "Press Y to Continue" as, when not visible.
    /// </summary>
    public const string CONTINUE_STATE_HIDDEN = "HIDDEN2";
    /// <summary>
    /// The Animator for the "Press Y to Continue" text.
    /// </summary>
    public Animator continueButtonAnimator;
    
    public enum State
    {
        Hidden = 0,
        Visible = 10,
    }

    /// <summary>
    /// The current state.
    /// </summary>
    public State _currentState = State.Hidden;

    /// <summary>
    /// How long to wait when encountering a space in the text, per character.
    /// </summary>
    public float sentenceWait = 0.0651f;
    /// <summary>
    /// How long to wait when encountering an ellipsis.
    /// </summary>
    public float ellipsesSpeed = 1f;
    /// <summary>
    /// How long to wait when encountering an em dash.
    /// </summary>
    public float emDashWait = 0.01f;
    /// <summary>
    /// Which punctuation characters to wait on.
    /// </summary>
    public List<char> terminatorSymbols = new List<char> { ',', '.', '?', '!', ':', ';' };

    /// <summary>
    /// Used to match the custom textAnimator command to make the reader automatically advance to the next text.
    /// </summary>
    public static string commandAuto;
    /// <summary>
    /// Used to match the custom textAnimator command to make the reader wait for a while.
    /// </summary>
    public static string commandWait;
    /// <summary>
    /// Used to match the custom textAnimator command to set the speed that text is displayed at.
    /// </summary>
    public static string commandSpeed;
    /// <summary>
    /// Used to match the custom textAnimator command to make the actor name text not visible.
    /// </summary>
    public static string commandNoName;
    
    /// <summary>
    /// How long to wait after finishing reading the dialogue, before advancing to the next one.
    /// </summary>
    public const float FAST_FORWARD_DIALOGUE_END_DELAY = 0.35f;

    public enum TextCommandType
    {
        WAIT = 0,
        SPEED = 1,
        AUTO = 2,
    }
    public struct CommandInfo
    {
        public TextCommandType commandType;
        public float floatArg;
        public string stringArg;
        
        public CommandInfo(TextCommandType newCommandType, float newArg)
        {
            commandType = newCommandType;
            floatArg = newArg;
            stringArg = "";
        }
        public CommandInfo(TextCommandType newCommandType, string newArg)
        {
            commandType = newCommandType;
            floatArg = 0;
            stringArg = newArg;
        }
    }

    /// <summary>
    /// Horrible hack for freeing up "Press Y to Continue".
    /// </summary>
    public bool _pressedContinue = false;
    /// <summary>
    /// Whether the reader is waiting or not.
    /// </summary>
    public bool _isWaiting = false;
    
    /// <summary>
    /// Whether the reader is waiting or not.
    /// </summary>
    public bool IsWaiting
    {
        get { return _isWaiting; }
    }

    /// <summary>
    /// The current tag to play audio for, based on a TextAnimator event.
    /// </summary>
    public string _textSoundID = null;

    /// <summary>
    /// How much to scale some effect that triggers during scanning for, by how fast to scan text by when voiceovers are also currently playing.
    /// </summary>
    public float typewriterWaitMultiplierForVoiceover = 1.65f;

    /// <summary>
    /// The actor whose name is being displayed at the moment.
    /// </summary>
    public ActorData _currentActor;

    /// <summary>
    /// Whether a voiceover is playing for the current dialogue.
    /// </summary>
    public bool _voiceoverActive = false;

    /// <summary>
    /// Whether the dialogue text box has finished displaying.
    /// </summary>
    public bool _textTypingCompleted = true;

    /// <summary>
    /// Attach events handled by this display.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by Unity.")]
    public void Start()
    {
        _textAnimatorPlayer.onTextShowed.AddListener(OnTextCompleted);
    }

    /// <summary>
    /// Change the state of the dialogue display between hidden and visible.
    /// </summary>
    /// <param name="newState"></param>
    /// <param name="animate"></param>
    public void SetState(State newState, bool animate)
    {
        switch (newState)
        {
            case State.Hidden:
                dialogueBoxAnimator.SetBool(ANIM_BOOL_VISIBLE, false);
                break;
            case State.Visible:
                dialogueBoxAnimator.SetBool(ANIM_BOOL_VISIBLE, true);
                break;
        }

        _currentState = newState;
    }

    /// <summary>
    /// Clear complicated values when text is finished.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called from outside.")]
    public void OnTextCompleted()
    {
        _textTypingCompleted = true;
        _textSoundID = null;
    }

    /// <summary>
    /// Called by the TextAnimator for each typed character.
    /// </summary>
    /// <param name="x"></param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called from outside.")]
    public void OnCharacterTyped(char x)
    {
    }

    /// <summary>
    /// Show or hide the actor name text display, with the obscuring panel being temporarily expanded when shown.
    /// </summary>
    /// <param name="obscure"></param>
    public void ObscureActorName(bool obscure)
    {
        if (obscure == true)
        {
            _actorNameAnimator.SetBool(ACTORNAME_BOOL_VISIBLE, true);
        }
        else
        {
            _actorNameAnimator.SetBool(ACTORNAME_BOOL_VISIBLE, false);
        }
    }

    /// <summary>
    /// Read through the given dialogue text, possibly with a voiceover.
    /// </summary>
    /// <param name="dialogueText"></param>
    /// <param name="voiceover"></param>
    /// <returns></returns>
    public IEnumerator ReadDialogueRoutine(string dialogueText, bool voiceover)
    {
        yield return null;
        _pressedContinue = false;
        _isWaiting = false;
        _voiceoverActive = voiceover;
        _textTypingCompleted = false;

        _textAnimator.onEvent -= OnTextAnimatorEvent;
        _textAnimator.onEvent += OnTextAnimatorEvent;

        _textAnimatorPlayer.ShowText(dialogueText);

        yield break;
    }

    private void OnTextAnimatorEvent(string str)
    {
        if (str[0] == '~')
            _textSoundID = str.Substring(1);
        else
            _textSoundID = null;
    }

    /// <summary>
    /// Check text for a text animator command.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="commandCheck"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool CheckCommand(string text, string commandCheck, int index)
    {
        return false;
    }

    /// <summary>
    /// Check the text "Press Y to continue" legacy presence in text.
    /// </summary>
    /// <returns></returns>
    public bool CheckManualAdvance()
    {
        return false;
    }

    /// <summary>
    /// Set the actor whose dialogue is being displayed.
    /// </summary>
    /// <param name="data"></param>
    public void SetActor(ActorData data)
    {
        _currentActor = data;
    }

    /// <summary>
    /// Clear actor name text.
    /// </summary>
    public void ClearActor()
    {
        _currentActor = null;
        _actorNameText.text = "";

        ObscureActorName(false);
    }

    /// <summary>
    /// Clear dialogue.
    /// </summary>
    public void ClearDialogue()
    {
        StopAllCoroutines();

        _textTypingCompleted = true;
        _voiceoverActive = false;
        _textSoundID = null;

        _textAnimator.ShowText("");

        return;
    }

    /// <summary>
    /// Clear "Press Y to Continue" for freeing processing.
    /// </summary>
    public void OnPressContinue()
    {
        _pressedContinue = true;
    }

    /// <summary>
    /// Toggle the visiblity of the "Press Y to Continue" button.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="animate"></param>
    public void SetContinuePrompt(bool visible, bool animate)
    {
        continueButtonAnimator.SetBool("VISIBLE", visible);
    }
}
