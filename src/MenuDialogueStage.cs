/*
 * Stages a dialogue scene in Unity: SetDialogue takes one raw script line, removes inline markers
 * and a $...# command block, applies those commands (speakers, reactions, emotes, overlays, shown
 * items, voiceover), awaits actor placement through SetActors and SetCurrentActor, and then hands
 * the cleaned, variable-substituted text to _screenDialogue for printing. The four actor slots,
 * two per side, are state shared by most methods. SetCurrentActor writes activeActorID. SetActors,
 * SetEmotion, IsActorOnStage and PlayReaction pick a slot from an actor's variant through
 * GetActorByVariant or by comparing current ids. Fullscreen black and image fades, the mini CG
 * panel and the shown-item panel are coroutines that ease CanvasGroup alpha each frame and switch
 * raycast blocking with it. Choice buttons are built by SetChoices, enabled once the intro
 * animation completes, and destroyed by ClearChoiceButtons when a choice is evaluated or made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine.Audio;
using static DialogueEffectData;
using AxKEasing;
using Ink.Runtime;
using ClockStone;
using static AudioTypes;

public partial class MenuDialogueStage : MonoBehaviour
{
    #region Arguments

    /// <summary>
    /// Per-actor emote request built by SetDialogue from emote markers and read by SetActors, which
    /// passes _emotion and _isCutin to SetEmotion; _isCutin is true for the CutIn kind and false
    /// for Bounce.
    /// </summary>
    public class EmoteActionData
    {
        public Emotion _emotion;
        public bool _isCutin;
        // The emotion of the speaker (its _emotion) and of the one it speaks to.
        public Emotion primaryEmote { get => _emotion; set => _emotion = value; }
        /// <summary>
        /// The emote parsing in SetDialogue fills only _emotion and _isCutin, so this field keeps
        /// its default there.
        /// </summary>
        public Emotion secondaryEmote;

        /// <summary>
        /// A single shared static instance with every field at its default value; being a mutable
        /// object, any change made through it is seen by every reader.
        /// </summary>
        public static EmoteActionData DefaultEmote = new EmoteActionData();
    }
    #endregion Arguments

    // Serialized Fields
    public MenuScreenDialogue _screenDialogue;
    public GameObject _choiceButtonTemplate;
    public GameObject _choicePanel;
    public MenuDialogueEffects dialogueEffects;
    public CanvasGroup dialogueEffectOverlayCanvasGroup;
    public Image fullscreenImage;
    public Image fullscreenImageLayer1;
    public Image fullscreenImageLayer2;
    public CanvasGroup topLevelFadeGroup;
    public CanvasGroup fullscreenImageLayoutGroup;
    public CanvasGroup fullscreenImageFadeLayoutGroup;
    public CanvasGroup fullscreenImageDialogueFadesLayoutGroup;
    public GameObject fullscreenImageOverlayWaves;
    public MenuScreenDialogueStageMiniCG miniCGPanel;
    public MenuScreenDialogueShownItem shownItemPanel;
    /// <summary>
    /// Command tokens are tested by substring (CheckCommand) against each comma-separated piece of
    /// a line's $...# block. The offscreen tokens all begin with OFFSCREEN, so the order of the
    /// checks in SetDialogue decides which branch a piece reaches.
    /// </summary>
    public static string commandSortBehind = "SORT_BEHIND";
    public static string commandOffscreen = "OFFSCREEN";
    public static string commandOffscreenRight = "OFFSCREEN_RIGHT";
    public static string commandOffscreenLeft = "OFFSCREEN_LEFT";
    public static string commandOffscreenRightBottom = "OFFSCREEN_RIGHT_BOTTOM";
    public static string commandOffscreenLeftBottom = "OFFSCREEN_LEFT_BOTTOM";
    /// <summary>
    /// ProcessVariables gates its tag pass on the literal "[pn/]", which is the same text as
    /// commandProperNounBracketRight.
    /// </summary>
    public static string commandProperNounBracketLeft = "[/pn]";
    public static string commandProperNounBracketRight = "[pn/]";
    public CanvasGroup shownObjectCanvasGroup;

    // Fields
    public string activeActorID;
    /// <summary>
    /// True from SetFullscreenImageOverlay until HideFullscreenImage or ClearFullscreenFades.
    /// </summary>
    public bool fullscreenImageVisible;
    /// <summary>
    /// Fade lengths in seconds for the coroutines below; FadeInFullscreenBlack overwrites
    /// fullscreenFadeEaseInTime when given a positive override, so the new length persists for
    /// later fades.
    /// </summary>
    public float fullscreenFadeEaseInTime = 0.3f;
    public float fullscreenFadeEaseOutTime = 1.0f;
    public float fullscreenImageEaseInTime = 0.45f;
    public float fullscreenImageDialogueFadesAlpha = 1f;
    /// <summary>
    /// The slot an actor lands in follows its ActorData variant ("Left", "Left_Alt", "Right",
    /// "Right_Alt"); SetActors switches the _Alt slots on and off for the second left and second
    /// right ids.
    /// </summary>
    public MenuScreenDialogueActor _actorLeft;
    public MenuScreenDialogueActor _actorLeft_Alt;
    public MenuScreenDialogueActor _actorRight;
    public MenuScreenDialogueActor _actorRight_Alt;
    public ParticleSystem _offscreenBarkParticlesLeft;
    public ParticleSystem _offscreenBarkParticlesRight;
    public ParticleSystem _offscreenBarkParticlesRightBottom;
    public ParticleSystem _offscreenBarkParticlesLeftBottom;
    public const string SFX_OFFSCREEN_BARK = "EMOTEFX_OFFSCREEN_BARK";
    /// <summary>
    /// -1 means nothing is selected; OnSelectChoice stores the chosen Choice.index,
    /// ClearChoiceButtons puts -1 back, and OnPressButtonContinue reports a choice only when the
    /// value is above -1.
    /// </summary>
    public int _currentSelectedChoice = -1;
    /// <summary>
    /// Filled by SetChoices, enabled by OnDialogueChoiceIntroAnimationComplete, destroyed and
    /// emptied by ClearChoiceButtons.
    /// </summary>
    public List<MenuButtonDialogueChoice> _choiceButtons;
    public Coroutine _readDialogueRoutine;
    public bool introChoiceAnimationFinished;
    public string introChoiceAnimationName;
    public Animator dialogueChoiceAnimatorRef;
    public CanvasGroup dialogueChoiceCanvasGroupRef;
    public MenuScreenDialogueCutIn cutInRight;
    public MenuScreenDialogueCutIn cutInLeft;
    public MenuDialogueBox[] dialogueBoxes;
    public MenuDialogueBox _currentDialogueBox;
    public Image memoryOverlay;
    public MenuDialogueDebugDisplay debugDisplay;
    public GameObject stageHolder;
    public GameObject relationshipHolder;
    public CanvasGroup freeTimeHolder;
    public CanvasGroup heavenlyDelightHolder;
    public CanvasGroup holyHolder;
    /// <summary>
    /// Holds the last voiceover started; ClearVoiceover stops it but keeps the reference, and
    /// StartVoiceover replaces it.
    /// </summary>
    public AudioObject _voiceoverObject;
    /// <summary>
    /// Each flag is set false by its matching ActorXRoutineFinished callback below.
    /// </summary>
    public bool actorARoutineRunning;
    public bool actorA2RoutineRunning;
    public bool actorBRoutineRunning;
    public bool actorB2RoutineRunning;
    public Coroutine _animateFullscreenImageRoutine;

    // Properties
    public MenuDialogueBox CurrentDialogueBox { get => _currentDialogueBox; }
    /// <summary>
    /// Offscreen placement for SetCurrentActor: Offscreen and OffscreenRight lead to the same
    /// SetOffscreenRight call, and None puts the actor on screen.
    /// </summary>
    public enum OffscreenType
    {
        None,
        Offscreen,
        OffscreenRight,
        OffscreenRightBottom,
        OffscreenLeft,
        OffscreenLeftBottom,
    }

    public void Start()
    {
    }

    /// <summary>
    /// Registers handlers before any dialogue arrives. Both choice events clear the buttons, and a
    /// dialogue-cleared event clears the text without animation. ClearFullscreenFades then leaves
    /// the black and image layers transparent and not blocking input.
    /// </summary>
    public void Awake()
    {
        EventManager.EnableInternals();
        EventManager.RegisterEvent<OnEvaluateChoiceEvent>((x) => ClearChoiceButtons());
        EventManager.RegisterEvent<OnMakeChoiceEvent>((x) => ClearChoiceButtons());
        EventManager.RegisterEvent<OnDialogueClearedEvent>((x) => { ClearDialogue(false); });
        ClearFullscreenFades();
        // Caps rendering at 60 frames per second; the fades below advance by Time.deltaTime, so
        // their length in seconds does not depend on this cap.
        Application.targetFrameRate = 60;
    }

    public void Update()
    {
        // Pressing H forces an immediate layout pass on the choice panel, so its buttons are
        // repositioned in the same frame.
        if (Input.GetKeyDown(KeyCode.H))
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform) _choicePanel.transform);
    }

    /// <summary>
    /// Stops emotes on all four slots and clears activeActorID, so GetActiveActorID returns null
    /// until SetCurrentActor runs again.
    /// </summary>
    public void ResetActors()
    {
        _actorLeft.StopEmotes();
        _actorLeft_Alt.StopEmotes();
        _actorRight.StopEmotes();
        _actorRight_Alt.StopEmotes();
        activeActorID = null;
    }

    // Stage
    public void ClearDialogue(bool animate = true)
    {
        // Animates by default; the OnDialogueClearedEvent handler registered in Awake passes
        // false.
        _screenDialogue.ClearDialogue(animate);
    }

    /// <summary>
    /// Coroutine that stages one script line, and the order of steps matters. Plain searches for
    /// delay, emote, beat and voice markers run on the raw line first. Then the first &lt;...&gt;
    /// span and the first $...# block are removed and the block's commands applied. After that,
    /// variables are substituted, effects and the fullscreen image are cleared, actors are set and
    /// awaited, an optional delay is waited out, and only then is the text printed. With autoWait
    /// the coroutine also continues by itself once printing stops.
    /// </summary>
    public IEnumerator SetDialogue(string dialogueText, string localizationKey)
    {
        _screenDialogue.ClearDialogue(true);

        bool isBeatTriggerLine = false;
        bool autoWait = false;
        string bgTextureName = null;
        // "none" marks an empty slot for SetActors; commands in the block may replace these ids.
        string activeActorID1 = "none";
        string activeActorID2 = "none";
        string activeActorID3 = "none";
        string activeActorID4 = "none";
        bool forceSortBehind = false;
        OffscreenType offscreen = OffscreenType.None;
        bool duet = false;
        float voicedTextTime = 0.08f; // Set this to zero if you want to skip reading dialogues

        //Dictionary of emote to actor id
        Dictionary<string, EmoteActionData> actorEmotes = new Dictionary<string, EmoteActionData>();
        // The delay value is the piece after the first '=' in the whole line; float.TryParse sets
        // voicedTextTime to 0 when that piece is not a plain number.
        int index = dialogueText.IndexOf(MenuScreenDialogue.commandCheckDelay);
        if (index > -1)
        {
            string[] delayArr = dialogueText.Split('=');
            float.TryParse(delayArr[1], out voicedTextTime);
        }

        // Each emote marker found adds one entry. The emote text is the piece after the first '='
        // of the whole line and must hold a ':' between the kind (CutIn or Bounce) and the shape
        // (circle, square or triangle), or reading emoteSplit[1] throws. An unknown shape keeps
        // Emotion.Default, and an unknown kind adds nothing. Entries are keyed by activeActorID1
        // as it stands when this runs, before the command block is read.
        index = dialogueText.IndexOf(MenuScreenDialogue.commandEmote);
        while (index > -1)
        {
            string[] emoteArr = dialogueText.Split('=');
            string emote = emoteArr[1];
            string[] emoteSplit = emote.Split(':');
            EmoteActionData data = new EmoteActionData();
            Emotion emotion = Emotion.Default;
            switch(emoteSplit[1])
            {
                case "circle": emotion = Emotion.Circle; break;
                case "square": emotion = Emotion.Square; break;
                case "triangle": emotion = Emotion.Triangle; break;
            }

            switch(emoteSplit[0])
            {
                case "CutIn":
                    data._emotion = emotion;
                    data._isCutin = true;
                    actorEmotes[activeActorID1] = data;
                    print("!!CutIn Emote Setting!! >> " + emote);
                    break;
                case "Bounce":
                    data._emotion = emotion;
                    data._isCutin = false;
                    actorEmotes[activeActorID1] = data;
                    print("!!Bounce Emote Setting!! >> " + emote);
                    break;
            }
            
            // Searching again from index + 1 skips the marker just handled, so the loop stops once
            // no later marker remains.
            index = dialogueText.IndexOf(MenuScreenDialogue.commandEmote, index + 1);
        }

        // The beat marker may appear anywhere in the raw line, inside or outside the command
        // block.
        index = dialogueText.IndexOf(MenuScreenDialogue.commandTriggerBeat);
        if (index > -1)
            isBeatTriggerLine = true;

        // Clear showing of collected item on bookshelf

        StartCoroutine(HideShownItem());

        // Clear last discovered item
        ItemData.lastItemGotName = null;

        // A voice marker starts playback of the key that lies between the first '=' after the
        // marker and the next '=', ',' or '#'. For a tail of "=line01#Hi" the key is "line01",
        // which is played as "line01.wav". Without the marker, the current voiceover is stopped
        // unless the line contains VOICE anywhere, in which case it keeps playing into this line.
        index = dialogueText.IndexOf(MenuScreenDialogue.commandVoiceLine);
        bool voiceLine = index > -1;
        if (index > -1)
        {
            Debug.Log("index > -1: " + index);
            string[] voiceArr = dialogueText.Substring(index).Split('=', ',', '#');

            StartVoiceover(voiceArr[1]);
        }
        else
        {
            Debug.Log("index = -1: " + index);
            if (!CheckCommand(dialogueText, "VOICE", 0)) // Not voicedialogue line
                ClearVoiceover();
        }

        // Listeners learn of the new line and its beat flag before the command block is parsed; a
        // beat command found inside the block later changes only the local flag.
        EventManager.TriggerEvent(new OnSetDialogueEvent(isBeatTriggerLine));

        // settingVoicedLine is true while the line is being staged and is replaced by a false one
        // just before printing; both carry voicedTextTime.
        StateMachine.settingVoicedLine = new SettingVoicedLine(true, voicedTextTime);

        // The loop body ends in an unconditional break, so it runs once and removes at most one
        // <...> span and one $...# block per line.
        while (true)
        {
            // The first '<' and the first '>' in the line bound the span removed here, markers
            // included; the first '>' must come after the first '<' or Substring throws. For
            // example, "<shake>Hi" loses 7 characters and becomes "Hi".
            int lineVisualEffectStart = dialogueText.IndexOf("<");
            int lineVisualEffectEnd = dialogueText.IndexOf(">");
            string lineVisualEffect = "";
            string newVisualEffect = "";
            if (lineVisualEffectStart > -1 && lineVisualEffectEnd > -1)
            {
                string removeLine = dialogueText.Substring(lineVisualEffectStart, (lineVisualEffectEnd - lineVisualEffectStart) + 1);
                lineVisualEffect = removeLine;
                newVisualEffect = removeLine.Substring(1, removeLine.Length - 2);
                dialogueText = dialogueText.Remove(lineVisualEffectStart, (lineVisualEffectEnd - lineVisualEffectStart) + 1);
            }

            // A command block runs from the first '$' to the first '#'. The commands string is
            // everything before that '#' with every '$' removed, so any text before the '$' is
            // included too. For example, "$X=amy#Hello" gives the commands "X=amy", and the
            // removal below leaves "Hello".
            int commandStart = dialogueText.IndexOf("$");
            int commandEnd = dialogueText.IndexOf("#");

            if (commandStart > -1 && commandEnd > -1)
            {
                StringBuilder commandSB = new StringBuilder(dialogueText);

                string commands = dialogueText.Substring(0, commandEnd).Replace("$", "");

                string textToSplit = dialogueText;
                int dialogueIndex = textToSplit.IndexOf("#");
                string commandText;
                if (dialogueIndex != -1)
                {
                    commandText = textToSplit.Substring(0, dialogueIndex);
                }
                else
                {
                    commandText = textToSplit;
                }

                string pattern = @"\[([^\]]+):([^\]]+)\]";

                // Find all matches of the pattern in the input string
                MatchCollection matches = Regex.Matches(commandText, pattern);
                foreach (Match match in matches)
                {
                    print($"CHECK ROUTINE");
                }

                // Pieces are split on ',' and tested in the order below. CheckCommand is a
                // substring test, so the first branch whose token occurs in a piece wins and the
                // later branches are skipped; a piece such as OFFSCREEN_LEFT contains OFFSCREEN
                // and is caught by the second branch.
                foreach (string command in commands.Split(','))
                {
                    if (CheckCommand(command, commandSortBehind, index))
                    {
                        forceSortBehind = true;
                    }
                    else if (CheckCommand(command, commandOffscreen, index))
                    {
                        offscreen = OffscreenType.Offscreen;
                    }
                    else if (CheckCommand(command, commandOffscreenRight, index))
                    {
                        offscreen = OffscreenType.OffscreenRight;
                    }
                    else if (CheckCommand(command, commandOffscreenRightBottom, index))
                    {
                        offscreen = OffscreenType.OffscreenRightBottom;
                    }
                    else if (CheckCommand(command, commandOffscreenLeft, index))
                    {
                        offscreen = OffscreenType.OffscreenLeft;
                    }
                    else if (CheckCommand(command, commandOffscreenLeftBottom, index))
                    {
                        offscreen = OffscreenType.OffscreenLeftBottom;
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandTriggerBeat, index))
                    {
                        isBeatTriggerLine = true;
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandWait, index))
                    {
                        autoWait = true;
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandVoiceLine, index))
                    {
                        Debug.Log("VOICE_COMMAND_CHECK: " + command.Split('=')[1]);
                        // int.Parse throws unless the text after the first '=' in this piece is an
                        // integer.
                        StateMachine.activeDialogueLine.voicedDialogueLineIndex = int.Parse(command.Split('=')[1]);
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandActive, index))
                    {
                        string[] activeArr = command.Split('=');
                        string activeID = activeArr[1];
                        // Raises the speaker event with the given id but leaves activeActorID and
                        // the slot ids unchanged.
                        EventManager.TriggerEvent(new OnActiveSpeakerEvent(activeArr[1]));
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandReaction, index))
                    {
                        // The reaction id is the text after the first '='. When the piece also
                        // holds the token followed by "2", the third '='-piece is used instead, so
                        // "<token>2=a=b" plays b. It plays on activeActorID1 as set so far, so an
                        // actor piece must come earlier in the block for the reaction to reach
                        // that actor.
                        string[] reactionArr = command.Split('=');
                        string reactionID = reactionArr[1];
                        if (CheckCommand(command, MenuScreenDialogue.commandReaction + "2", index))
                        {
                            reactionID = reactionArr[2];
                        }
                        PlayReaction(activeActorID1, reactionID, false);
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandBackground, index))
                    {
                        // bgTextureName takes the text after '='. If the piece also carries the
                        // delay marker, everything from that marker to the end of the piece is cut
                        // out of dialogueText, so the delay check after SetActors does not wait on
                        // it.
                        string[] bgArr = command.Split('=');
                        bgTextureName = bgArr[1];
                        //Check for delay command after background
                        int startTruncate = command.IndexOf(MenuScreenDialogue.commandCheckDelay);
                        if (startTruncate > -1)
                        {
                            string actualText = command.Substring(startTruncate, command.Length - startTruncate);
                            dialogueText = dialogueText.Replace(actualText, "");
                        }
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandActors, index))
                    {
                        // The actor list itself contains commas, so it is read again from the
                        // whole commands string starting at this piece rather than from the piece
                        // alone. At least two ids are needed, because actorArr[1] is read. With
                        // two ids, the first goes left and the second right. With four, "a,b,c,d"
                        // gives left a, left2 b, right c and right2 d.
                        duet = true;
                        string[] actorIDs = commands.Substring(commands.IndexOf(command)).Split('=');
                        string[] actorArr = actorIDs[1].Split(',');
                        activeActorID1 = actorArr[0];
                        activeActorID2 = "none";
                        activeActorID3 = actorArr[1];
                        activeActorID4 = "none";

                        if (actorArr.Length == 4)
                        {
                            activeActorID1 = actorArr[0];
                            activeActorID2 = actorArr[1];
                            actorArr[0] = actorArr[2];
                            activeActorID3 = actorArr[2];
                            actorArr[1] = actorArr[3];
                            activeActorID4 = actorArr[3];
                        }
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandActor, index))
                    {
                        // A single-actor piece sets only the left id; the other three keep their
                        // values.
                        string[] actorID = command.Split('=');
                        activeActorID1 = actorID[1];
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandFreeTime, index))
                    {
                        // Free time, heavenly delight and holy each show their overlay and turn on
                        // autoWait, so the line moves on by itself once printed.
                        autoWait = true;
                        SetFreeTime(true);
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandHeavenlyDelight, index))
                    {
                        autoWait = true;
                        SetHeavenlyDelight(true);
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandHoly, index))
                    {
                        autoWait = true;
                        SetHoly(true);
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandMiniCG, index))
                    {
                        Debug.Log("Check Mini CG Command");
                    }
                    else if (CheckCommand(command, MenuScreenDialogue.commandItem, index))
                    {
                        Debug.Log("ShowItem");
                        string[] itemArr = command.Split('=');

                        // "{current}" shows ItemData.lastItemGot, and any other value is looked up
                        // by name; ShowItem runs as its own coroutine and is not awaited.
                        if (itemArr[1] == "{current}")
                        {
                            StartCoroutine(ShowItem(ItemData.lastItemGot));
                        }
                        else
                        {
                            ItemData itemToShow = ItemData.ByName(itemArr[1]);
                            StartCoroutine(ShowItem(itemToShow));
                        }
                    }
                }

                // index is left at the block's start for the later checks, and the $...# span is
                // cut from the text with both markers included.
                index = commandStart;
                commandSB.Remove(commandStart, commandEnd - commandStart + 1);

                dialogueText = commandSB.ToString();
            }
            else if (commandEnd == -1 && commandStart > -1)
            {
                Debug.LogError("Closing Command Tag not found! -> $");
                dialogueText = dialogueText.Replace("$", "");
            }
            else if (commandStart == -1 && commandEnd > -1)
            {
                Debug.LogError("Starting Command Tag not found! -> #");
                dialogueText = dialogueText.Replace("#", "");
            }

            break;
        }

        // Variables are substituted after the command block is gone, so command text never reaches
        // ProcessVariables.
        dialogueText = ProcessVariables(dialogueText);

        // Each new line clears any running effect and hides the fullscreen image before the actors
        // are set.
        HideEffect();
        dialogueEffects.ClearActiveEffect();

        HideFullscreenImage();

        // Actor placement is awaited before printing. All four slots are passed in Speaker mode,
        // and SetActors applies the emote entries gathered above.
        yield return SetActors(activeActorID1, activeActorID2, activeActorID3, activeActorID4,
            MenuScreenDialogueActor.Mode.Speaker, MenuScreenDialogueActor.Mode.Speaker, MenuScreenDialogueActor.Mode.Speaker, 
            MenuScreenDialogueActor.Mode.Speaker, forceSortBehind, null, actorEmotes);

        // A delay marker still in the text after the command block is read with float.Parse, which
        // throws on a non-number; the value is stored as voiceTime and waited out before printing.
        index = dialogueText.IndexOf(MenuScreenDialogue.commandCheckDelay);
        if (index > -1)
        {
            string[] delayArr = dialogueText.Split('=');
            float delay = float.Parse(delayArr[1]);
            StateMachine.settingVoicedLine.voiceTime = delay;
            yield return new WaitForSeconds(delay);
        }

        // Stops the voiceover when this line had no voice marker; this second check comes after
        // the actor setup and the delay.
        if (!voiceLine) ClearVoiceover();
        StateMachine.settingVoicedLine = new SettingVoicedLine(false, voicedTextTime);
        _screenDialogue.AssignKey(localizationKey);
        yield return _screenDialogue.PrintNewText(dialogueText);

        // Polls at the end of each frame until the printer reports it is waiting, then raises the
        // same continue event the screen button sends, so the line advances without input.
        if(autoWait == true)
        {
            bool finished = false;
            while (finished == false)
            {
                yield return new WaitForEndOfFrame();
                if (_screenDialogue.IsWaiting())
                {
                    EventManager.TriggerEvent(new OnContinueEvent("Screen Button"));
                    finished = true;
                }
            }
        }
    }

    /// <summary>
    /// Replaces each variable's textVariable with its currentOption entry. For lines holding
    /// "[pn/]" it then handles tagged names, and it finishes with GetProcessedLine. The tests read
    /// the unmodified localizedText while the edits go to the builder, so one replacement does not
    /// change the later tests.
    /// </summary>
    public string ProcessVariables(string localizedText)
    {
        StringBuilder sb = new StringBuilder(localizedText);

        //Get Male/Female Text

        foreach (var variable in VariablesCore.GetVariablesList())
        {
            // The same replacement is repeated once per entry in replacements; after the first
            // pass the builder no longer holds textVariable unless a replacement text contains it.
            foreach (var replacement in variable.Value.replacements)
            {
                if (localizedText.Contains(variable.Value.textVariable))
                {
                    sb.Replace(variable.Value.textVariable, variable.Value.replacements[variable.Value.currentOption]);
                }
            }

            // The tag pass runs only when the original text holds "[pn/]".
            int lastIndex = localizedText.IndexOf("[pn/]");
            if (lastIndex > -1)
            {
                string processedLine = sb.ToString();

                int value = -1, close = -1;
                string replacement = "";
                // Looks for "[key/]" and "[/key]" in processedLine and takes the name between
                // them. It then finds the span "[vn/]name[/vn]" in the original localizedText and
                // replaces that range of processedLine with the current option inside a red color
                // tag. The position comes from localizedText, so it lines up with processedLine
                // only while earlier edits have not shifted the text. The loop leaves only through
                // a break: no opening tag, no closing tag, or no matching span.
                while (true)
                {
                    value = processedLine.IndexOf("[" + variable.Key + "/]");
                    if (value > -1)
                    {
                        close = processedLine.IndexOf("[/" + variable.Key + "]");
                        if (close > -1)
                        {
                            replacement = processedLine.Substring(value, close - (value + variable.Key.Length + 5));
                            replacement = replacement.Replace("[" + variable.Key + "/]", "");

                            print(replacement);

                            int start = localizedText.IndexOf("[vn/]" + replacement + "[/vn]");
                            if (start > -1)
                            {
                                int offset = start + "[vn/]".Length;
                                int end = offset + replacement.Length;
                                processedLine = processedLine.Remove(start, end + "[/vn]".Length - start);
                                processedLine = processedLine.Insert(start, "<color=\"red\">" + variable.Value.replacements[variable.Value.currentOption] + "</color>");
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            replacement = processedLine.Substring(value, variable.Key.Length + 5);
                            replacement = replacement.Replace("[" + variable.Key + "/]", "");
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // The builder is reset to the tag-processed line, so the next variable starts from
                // it.
                sb.Clear().Append(processedLine);
            }
        }

        return GetProcessedLine(sb.ToString());
    }

    /// <summary>
    /// Drops the [vn/], [/vn] and [r/] markers and turns [y/]...[/y] into rich-text color tags, so
    /// "[y/]Key[/y]" becomes "&lt;color="yellow"&gt;Key&lt;/color&gt;".
    /// </summary>
    private string GetProcessedLine(string processedLine)
    {
        //Process all the variables
        processedLine = processedLine.Replace("[vn/]", "");
        processedLine = processedLine.Replace("[r/]", "");
        processedLine = processedLine.Replace("[y/]", "<color=\"yellow\">");
        processedLine = processedLine.Replace("[/y]", "</color>");
        processedLine = processedLine.Replace("[/vn]", "");

        return processedLine;
    }

    /// <summary>
    /// Creates an additive, non-looping clip on the BGChannel3 instance from the key in lower case
    /// plus ".wav" ("Line01" plays "line01.wav") at the voice volume setting. It replaces
    /// _voiceoverObject without stopping the clip held there before.
    /// </summary>
    public void StartVoiceover(string voiceoverKey)
    {
        _voiceoverObject = AudioControllerEoBa.Instance.CreateAudio(AudioTypes.ChannelPlayback.Additive, voiceoverKey.ToLower() + ".wav", AudioTypes.AudioInstances.BGChannel3.ToString());
        _voiceoverObject.volume = GeneralSettings.voVol;
        _voiceoverObject.SetLoop(false);
        _voiceoverObject.Play();
    }

    public void ClearVoiceover()
    {
        if (_voiceoverObject != null)
            _voiceoverObject.Stop();

    }

    public void ShowEffect(DialogueEffectData effectData)
    {
        dialogueEffects.ShowEffect(effectData);
    }

    /// <summary>
    /// HideEffect and ClearActiveEffect both forward to dialogueEffects.ClearActiveEffect.
    /// </summary>
    public void HideEffect()
    {
        dialogueEffects.ClearActiveEffect();
    }

    public void ClearActiveEffect()
    {
        dialogueEffects.ClearActiveEffect();
    }

    /// <summary>
    /// Coroutine that fills the four slots in the order left, right, left2, right2 and awaits
    /// SetCurrentActor for each slot it shows. It then makes sure the actor named by activeActorID
    /// is on stage and plays each side's mode emote. A side's mode becomes Hidden when both of its
    /// ids are "none". storedActorEmotes may be null; storedActorReactions may be null too, in
    /// which case Reaction mode uses the text "Whaaa!?".
    /// </summary>
    public IEnumerator SetActors(string actorIDLeft, string actorIDLeft2, string actorIDRight, string actorIDRight2,
        MenuScreenDialogueActor.Mode actorLeftMode, MenuScreenDialogueActor.Mode actorLeft2Mode, 
        MenuScreenDialogueActor.Mode actorRightMode, MenuScreenDialogueActor.Mode actorRight2Mode,
        bool forceSortBehind = false, Dictionary<string, string> storedActorReactions = null,
        Dictionary<string, EmoteActionData> storedActorEmotes = null)
    {
        Dictionary<string, EmoteActionData> actorAndEmotes = storedActorEmotes;
        actorLeftMode = (actorIDLeft == "none" && actorIDLeft2 == "none") ? MenuScreenDialogueActor.Mode.Hidden : actorLeftMode;
        actorLeft2Mode = (actorIDLeft2 == "none") ? MenuScreenDialogueActor.Mode.Hidden : actorLeft2Mode;
        actorRightMode = (actorIDRight == "none" && actorIDRight2 == "none") ? MenuScreenDialogueActor.Mode.Hidden : actorRightMode;
        actorRight2Mode = (actorIDRight2 == "none") ? MenuScreenDialogueActor.Mode.Hidden : actorRight2Mode;

        #region ActorLeft
        // The left slot is hidden when its id is "none" and either a right actor is set or the
        // second right id is also "none"; with left "none" and right "amy", it is hidden.
        if(actorIDLeft == "none" && (actorIDRight != "none" || actorIDRight2 == "none"))
        {
            _actorLeft.gameObject.SetActive(false);
        }
        else
        {
            print("_actorLeft starting: " + _actorLeft + " ACTOR ID LEFT 1: " + actorIDLeft);
            _actorLeft.gameObject.SetActive(true);
            yield return StartCoroutine(SetCurrentActor(actorIDLeft, forceSortBehind));
            print("_actorLeft finished");
            // Emotes apply only after the slot's actor has loaded, because SetEmotion matches
            // slots by their current actor id.
            if (actorAndEmotes != null && actorAndEmotes.ContainsKey(actorIDLeft))
            {
                print("ACTOR EMOTE ID: " + actorIDLeft);
                SetEmotion(actorAndEmotes[actorIDLeft]._emotion, actorIDLeft, actorAndEmotes[actorIDLeft]._isCutin);
            }
        }
        #endregion ActorLeft

        #region ActorRight
        if (actorIDRight == "none" && (actorIDLeft != "none" || actorIDLeft2 == "none"))
        {
            _actorRight.gameObject.SetActive(false);
        }
        else
        {
            print("_actorRight starting: " + _actorRight + " ACTOR ID RIGHT 1: " + actorIDRight);
            _actorRight.gameObject.SetActive(true);
            yield return StartCoroutine(SetCurrentActor(actorIDRight, forceSortBehind));
            print("_actorRight finished");
        }
        #endregion ActorRight

        #region ActorLeft2
        if (actorIDLeft2 == "none")
        {
            _actorLeft_Alt.gameObject.SetActive(false);
        }
        else
        {
            _actorLeft_Alt.gameObject.SetActive(true);
            print("_actorLeft2 starting: " + _actorLeft + " ACTOR ID LEFT 2: " + actorIDLeft2);
            yield return StartCoroutine(SetCurrentActor(actorIDLeft2, forceSortBehind, OffscreenType.None));
            // The left2 and right2 blocks rebuild actorAndEmotes from storedActorEmotes and fall
            // back to an empty dictionary, so ContainsKey has something to test when no emotes
            // were passed; Configure runs after the load.
            actorAndEmotes = new Dictionary<string, EmoteActionData>();
            if (storedActorEmotes != null)
                actorAndEmotes = storedActorEmotes;
            _actorLeft_Alt.Configure();
            print("actorIDLeft2: " + actorIDLeft2);
            if (actorAndEmotes.ContainsKey(actorIDLeft2))
            {
                SetEmotion(actorAndEmotes[actorIDLeft2]._emotion, actorIDLeft2, actorAndEmotes[actorIDLeft2]._isCutin);
            }
            print("_actorLeft2 finished");
        }
        #endregion ActorLeft2

        #region ActorRight2
        if (actorIDRight2 == "none")
        {
            _actorRight_Alt.gameObject.SetActive(false);
        }
        else
        {
            _actorRight_Alt.gameObject.SetActive(true);
            print("_actorRight2 starting: " + _actorRight + " ACTOR ID RIGHT 2: " + actorIDRight2);
            // The second right actor is loaded with OffscreenType.Offscreen, which SetCurrentActor
            // turns into SetOffscreenRight, while the second left actor is placed on screen.
            yield return StartCoroutine(SetCurrentActor(actorIDRight2, forceSortBehind, OffscreenType.Offscreen));
            actorAndEmotes = new Dictionary<string, EmoteActionData>();
            if (storedActorEmotes != null)
                actorAndEmotes = storedActorEmotes;
            _actorRight_Alt.Configure();
            print("actorIDRight2: " + actorIDRight2);
            if (actorAndEmotes.ContainsKey(actorIDRight2))
            {
                SetEmotion(actorAndEmotes[actorIDRight2]._emotion, actorIDRight2, actorAndEmotes[actorIDRight2]._isCutin);
            }
            print("_actorRight2 finished");
        }
        #endregion ActorRight2

        // activeActorID now holds the id from the last SetCurrentActor call. If that actor is not
        // shown in the slot for its variant, its standing sprite asset name is loaded as an actor
        // id offscreen: the Left variant through Offscreen and Right through OffscreenRight, both
        // ending in SetOffscreenRight. The _Alt variants are left as they are.
        ActorData activeActor = ActorData.ByName(activeActorID);
        string actorID = activeActor.standingSprite.spriteAsset;
        bool actorExists = IsActorOnStage(activeActorID);

        print("_actorLeft: " + _actorLeft.gameObject.name + ", isActive: " + _actorLeft.gameObject.activeInHierarchy + ", ID: " + _actorLeft.GetCurrentActorID() +
                ", _actorRight: " + _actorRight.gameObject.name + ", isActive: " + _actorRight.gameObject.activeInHierarchy + ", ID: " + _actorRight.GetCurrentActorID());

        //Check if actor is not on stage, if false go to what is on base case, and if not use last established action of previous actors.
        if (actorExists == false)
        {
            switch (activeActor.variant)
            {
                case "Left":
                    yield return StartCoroutine(SetCurrentActor(actorID, forceSortBehind, OffscreenType.Offscreen));
                    break;
                case "Left_Alt":
                    break;
                case "Right":
                    yield return StartCoroutine(SetCurrentActor(actorID, forceSortBehind, OffscreenType.OffscreenRight));
                    break;
                case "Right_Alt":
                    break;
            }
        }

        #region Reaction
        // Emotes

        MenuScreenDialogueActor actorLeft = _actorLeft.gameObject.activeInHierarchy ? _actorLeft : (_actorLeft_Alt.gameObject.activeInHierarchy ? _actorLeft_Alt : null);
        // Each side's emote target is its main slot if active, else its _Alt slot, else null; a
        // side whose mode is not Hidden needs one of its slots active.
        MenuScreenDialogueActor actorRight = _actorRight.gameObject.activeInHierarchy ? _actorRight : (_actorRight_Alt.gameObject.activeInHierarchy ? _actorRight_Alt : null);

        // Both ids on a side play through the same chosen slot, so a side with two ids plays its
        // mode emote twice on that slot.
        if (actorLeftMode == MenuScreenDialogueActor.Mode.Speaker)
        {
            if (actorIDLeft != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Speaker);
            if (actorIDLeft2 != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Speaker);
        }
        else if (actorLeftMode == MenuScreenDialogueActor.Mode.Reaction)
        {
            // In Reaction mode, storedActorReactions, when given, must hold every non-"none" id of
            // the side, because the dictionary indexer throws KeyNotFoundException for a missing
            // key.
            if (actorIDLeft != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Reaction, actorLeftMode, storedActorReactions == null ? "Whaaa!?" : storedActorReactions[actorIDLeft]);
            if (actorIDLeft2 != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Reaction, actorLeft2Mode, storedActorReactions == null ? "Whaaa!?" : storedActorReactions[actorIDLeft2]);
        }
        else if (actorLeftMode == MenuScreenDialogueActor.Mode.Thinking)
        {
            if (actorIDLeft != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Thinking);
            if (actorIDLeft2 != "none")
                actorLeft.PlayReactionEmote(MenuScreenDialogueActor.Mode.Thinking);
        }

        if (actorRightMode == MenuScreenDialogueActor.Mode.Speaker)
        {
            if (actorIDRight != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Speaker);
            if (actorIDRight2 != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Speaker);
            // Every right-side outcome, Hidden included, ends by hiding all cut-ins with
            // animation; the left branches do not touch cut-ins.
            ClearCutIns(true);
        }
        else if (actorRightMode == MenuScreenDialogueActor.Mode.Reaction)
        {
            if (actorIDRight != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Reaction, actorRightMode, storedActorReactions == null ? "Whaaa!?" : storedActorReactions[actorIDRight]);
            if (actorIDRight2 != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Reaction, actorRight2Mode, storedActorReactions == null ? "Whaaa!?" : storedActorReactions[actorIDRight2]);
            ClearCutIns(true);
        }
        else if (actorRightMode == MenuScreenDialogueActor.Mode.Thinking)
        {
            if (actorIDRight != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Thinking);
            if (actorIDRight2 != "none")
                actorRight.PlayReactionEmote(MenuScreenDialogueActor.Mode.Thinking);

            ClearCutIns(true);
        }
        else
        {
            ClearCutIns(true);
        }

        #endregion Reaction
    }

    /// <summary>
    /// Each callback clears one of the four routine flags declared above, named A, A2, B and B2 as
    /// they stand.
    /// </summary>
    public void ActorARoutineFinished()
    {
        actorARoutineRunning = false;
    }
    public void ActorA2RoutineFinished()
    {
        actorA2RoutineRunning = false;
    }
    public void ActorBRoutineFinished()
    {
        actorBRoutineRunning = false;
    }
    public void ActorB2RoutineFinished()
    {
        actorB2RoutineRunning = false;
    }

    /// <summary>
    /// Hides cut-ins on all four slots, either animated or at once depending on animate.
    /// </summary>
    public void ClearCutIns(bool animate)
    {
        if(animate == false)
        {
            _actorLeft.HideCutIn(false);
            _actorLeft_Alt.HideCutIn(false);
            _actorRight.HideCutIn(false);
            _actorRight_Alt.HideCutIn(false);
        }
        else
        {
            _actorLeft.HideCutIn(true);
            _actorLeft_Alt.HideCutIn(true);
            _actorRight.HideCutIn(true);
            _actorRight_Alt.HideCutIn(true);
        }
    }

    //Emote Action
    public void SetEmotion(Emotion newEmotion, string actorID, bool isCutIn)
    {
        // Every slot whose current actor id equals actorID gets the emotion, so an actor shown in
        // two slots is updated in both; the variant lookups here only feed the log lines.
        if (_actorLeft.GetCurrentActorID() == actorID)
        {
            print("GetActorLeft: " + GetActorByVariant(ActorData.ByName(actorID).variant));
            print("SET EMOTE >> LEFT: " + newEmotion);
            _actorLeft.isCutIn = isCutIn;
            _actorLeft.EmotionSprite(newEmotion);
        }
        if (_actorRight.GetCurrentActorID() == actorID)
        {
            print("GetActorRight: " + GetActorByVariant(ActorData.ByName(actorID).variant));
            print("SET EMOTE >> RIGHT: " + newEmotion);
            _actorRight.isCutIn = isCutIn;
            _actorRight.EmotionSprite(newEmotion);
        }
        if (_actorLeft_Alt.GetCurrentActorID() == actorID)
        {
            print("GetActorLeft_Alt: " + GetActorByVariant(ActorData.ByName(actorID).variant));
            print("SET EMOTE >> LEFT ALT: " + newEmotion);
            _actorLeft_Alt.isCutIn = isCutIn;
            _actorLeft_Alt.EmotionSprite(newEmotion);
        }
        if (_actorRight_Alt.GetCurrentActorID() == actorID)
        {
            print("GetActorRight_Alt: " + GetActorByVariant(ActorData.ByName(actorID).variant));
            print("SET EMOTE >> RIGHT ALT: " + newEmotion);
            _actorRight_Alt.isCutIn = isCutIn;
            _actorRight_Alt.EmotionSprite(newEmotion);
        }
    }

    /// <summary>
    /// True only when the slot for the actor's variant is active in the hierarchy and holds exactly
    /// this id; an actor sitting in a different slot counts as not on stage. Returns false when no
    /// slot matches the variant.
    /// </summary>
    public bool IsActorOnStage(string actorID)
    {
        MenuScreenDialogueActor actor = GetActorByVariant(ActorData.ByName(actorID).variant);
        if (actor != null)
            return actor.gameObject.activeInHierarchy && actor.GetCurrentActorID() == actorID;

        return false;
    }

    /// <summary>
    /// Looks up the reaction on the slot for the actor's variant. An id that is not found falls
    /// back to the standing sprite's first reaction, which must therefore exist. Nothing happens
    /// when no slot matches.
    /// </summary>
    public void PlayReaction(string actorID, string reactionID, bool instantly)
    {
        MenuScreenDialogueActor actor = GetActorByVariant(ActorData.ByName(actorID).variant);
        if (actor != null)
        {
            MenuScreenDialogueActor.Reaction reaction = actor.standingSprite.FindReaction(reactionID);
            Debug.Log("reactionID: " + reactionID);
            if (reaction != null)
            {
                actor.currentReaction = reaction;
                actor.ReactionSprite(instantly);
            }
            else
            {
                actor.currentReaction = actor.standingSprite.reaction[0];
                actor.ReactionSprite(instantly);
            }
        }
    }

    public void ActorPlayEmoteFX(MenuScreenDialogueActor actor, string emoteFXID)
    {
        AHAM.A.ed.EmoteFXJumpDown().Play();
    }

    /// <summary>
    /// Resolves the slot from the actor's variant and plays the effect only when a slot exists.
    /// </summary>
    public void PlayEmoteFX(string actorID, string emoteFX)
    {
        MenuScreenDialogueActor actor = GetActorByVariant(ActorData.ByName(actorID).variant);
        if (actor != null)
        {
            ActorPlayEmoteFX(actor, emoteFX);
        }
    }

    /// <summary>
    /// locked true locks the mode on all four slots; false leaves each slot's lock as it was. For
    /// Hidden, DarkNarrator and Narrator, an actor whose slot is a left one hides all four slots,
    /// while any other actor hides only _actorLeft and _actorRight. Hidden also clears isActive: on
    /// the right, right alt and left alt slots for a left actor, and on _actorLeft otherwise. Other
    /// modes change nothing beyond the lock.
    /// </summary>
    public void SetActorMode(string actorID, bool locked, MenuScreenDialogueActor.Mode mode)
    {
        if (locked == true)
        {
            _actorLeft.SetModeLocked(locked);
            _actorRight.SetModeLocked(locked);
            _actorLeft_Alt.SetModeLocked(locked);
            _actorRight_Alt.SetModeLocked(locked);
        }

        MenuScreenDialogueActor actor = GetActorByVariant(ActorData.ByName(actorID).variant);
        if (actor != null)
        {
            if (mode == MenuScreenDialogueActor.Mode.Hidden)
            {
                if (actor == _actorLeft || actor == _actorLeft_Alt)
                {
                    SceneObjectLogger.SetStickyInfo("_actorLeft", false);
                    _actorRight.isActive = false;
                    SceneObjectLogger.SetStickyInfo("_actorRight", false);
                    _actorRight_Alt.isActive = false;
                    _actorLeft_Alt.isActive = false;
                    _actorLeft.HideActor();
                    _actorLeft_Alt.HideActor();
                    _actorRight.HideActor();
                    _actorRight_Alt.HideActor();
                }
                else
                {
                    SceneObjectLogger.SetStickyInfo("_actorRight", false);
                    _actorLeft.isActive = false;
                    SceneObjectLogger.SetStickyInfo("_actorLeft", false);

                    _actorLeft.HideActor();
                    _actorRight.HideActor();
                }
            }
            else if (mode == MenuScreenDialogueActor.Mode.DarkNarrator)
            {
                if (actor == _actorLeft || actor == _actorLeft_Alt)
                {
                    _actorLeft.HideActor();
                    _actorLeft_Alt.HideActor();
                    _actorRight.HideActor();
                    _actorRight_Alt.HideActor();
                }
                else
                {
                    _actorLeft.HideActor();
                    _actorRight.HideActor();
                }
            }
            else if (mode == MenuScreenDialogueActor.Mode.Narrator)
            {
                if (actor == _actorLeft || actor == _actorLeft_Alt)
                {
                    _actorLeft.HideActor();
                    _actorLeft_Alt.HideActor();
                    _actorRight.HideActor();
                    _actorRight_Alt.HideActor();
                }
                else
                {
                    _actorLeft.HideActor();
                    _actorRight.HideActor();
                }
            }
        }
    }

    /// <summary>
    /// Returns three ids in the order left, right, right alt; _actorLeft_Alt is not included.
    /// </summary>
    public string[] GetActorIDs()
    {
        return new string[] { _actorLeft.GetCurrentActorID(), _actorRight.GetCurrentActorID(), _actorRight_Alt.GetCurrentActorID() };
    }

    public string GetActiveActorID()
    {
        return activeActorID;
    }

    /// <summary>
    /// Coroutine that loads one actor into the slot for its variant. The id may end in " +N": "amy
    /// +2" loads "amy" and then waits 2 seconds, and because int.Parse takes everything after '+',
    /// N must be a whole number. The method handles an actor moving between sides, sets
    /// activeActorID and raises OnActiveSpeakerEvent, applies offscreen placement and sort order,
    /// then awaits the slot's RoutineStart.
    /// </summary>
    public IEnumerator SetCurrentActor(string actorID, bool forceSortBehind = false, OffscreenType offscreen = OffscreenType.None)
    {
        print("SET CURRENT ACTOR: " + actorID);
        int commandStart = actorID.IndexOf("+");
        int wait = 0;
        if (commandStart > -1)
        {
            wait = int.Parse(actorID.Substring(commandStart + 1));
        }
        
        // Only the first space-separated word names the actor, so the +N suffix must be separated
        // from the name by a space.
        string[] data_split = actorID.Split(' ');
        actorID = data_split[0];
        ActorData actor = ActorData.ByName(actorID);
        
        // The uniform data defaults to the actor's own entry and is replaced when the actor comes
        // over from the other side.
        VariationData activeUniformData = UniformData.ByName(actorID);

        MenuScreenDialogueActor activeActor = GetActorByVariant(actor.variant);

        print("GetActorByVariant: " + activeActor + ", _actorLeft: " + _actorLeft.gameObject.name + ", _actorLeft_Alt: " + _actorLeft_Alt.gameObject.name + ", _actorRight: "
            + _actorRight.gameObject.name + ", _actorRight_Alt: " + _actorRight_Alt.gameObject.name);

        print("ActorID: " + actorID + ", variant: " + actor.variant);
        string actorName = _screenDialogue.GetNameFromActorName(actor.actorName);

        // When the target is a left slot and the same id already sits in a right slot, that right
        // slot's SwitchedToOtherSide(true, ...) supplies the uniform data and StartRoutine is
        // called on it; the right-side branch does the same with false. In the remaining case, a
        // matching id on either main slot stops the routines on both main slots, and otherwise a
        // match on an _Alt slot stops both _Alt slots.
        if (activeActor == _actorLeft || activeActor == _actorLeft_Alt)
        {
            if (_actorRight.GetCurrentActorID() == actorID)
            {
                activeUniformData = _actorRight.SwitchedToOtherSide(true, UniformData.ByName(actorID));
                _actorRight.StartRoutine();
            }
            else if (_actorRight_Alt.GetCurrentActorID() == actorID)
            {
                activeUniformData = _actorRight_Alt.SwitchedToOtherSide(true, UniformData.ByName(actorID));
                _actorRight_Alt.StartRoutine();
            }
        }
        else if (actor.variant == "Right" || activeActor == _actorRight_Alt)
        {
            if (_actorLeft.GetCurrentActorID() == actorID)
            {
                activeUniformData = _actorLeft.SwitchedToOtherSide(false, UniformData.ByName(actorID));
                _actorLeft.StartRoutine();
            }
            else if (_actorLeft_Alt.GetCurrentActorID() == actorID)
            {
                activeUniformData = _actorLeft_Alt.SwitchedToOtherSide(false, UniformData.ByName(actorID));
                _actorLeft_Alt.StartRoutine();
            }
        } else
        {
            if(_actorRight.GetCurrentActorID() == actorID || _actorLeft.GetCurrentActorID() == actorID)
            {
                _actorRight.StopRoutine();
                _actorLeft.StopRoutine();
            }
            else if (_actorRight_Alt.GetCurrentActorID() == actorID || _actorLeft_Alt.GetCurrentActorID() == actorID)
            {
                _actorRight_Alt.StopRoutine();
                _actorLeft_Alt.StopRoutine();
            }
        }

        if (actorName.StartsWith(MenuScreenDialogue.commandThinking))
        {
            actorName = actorName.Replace(MenuScreenDialogue.commandThinking, "");
        }
        
        print("Trigger>OnActiveSpeakerEvent");
        // activeActorID is set before the slot finishes loading, so listeners of
        // OnActiveSpeakerEvent and the later lookup in SetActors see the new id at once.
        activeActorID = actorID;
        EventManager.TriggerEvent(new OnActiveSpeakerEvent(actorID));

        
        if (offscreen != OffscreenType.None)
        {
            switch (offscreen)
            {
                case OffscreenType.OffscreenLeft:
                    activeActor.SetOffscreenLeft();
                    break;
                case OffscreenType.OffscreenLeftBottom:
                    activeActor.SetOffscreenLeftBottom();
                    break;
                case OffscreenType.OffscreenRight:
                case OffscreenType.Offscreen:
                    activeActor.SetOffscreenRight();
                    break;
                case OffscreenType.OffscreenRightBottom:
                    activeActor.SetOffscreenRightBottom();
                    break;
            }
        }
        else
        {
            activeActor.SetOnscreen();
        }

        // forceSortBehind takes effect only while stageHolder is active in the hierarchy;
        // otherwise the sort order is reset and the flag cleared.
        if(forceSortBehind && stageHolder.activeInHierarchy == true)
        {
            activeActor.forceSortBehind = true;
        }
        else
        {
            activeActor.ResetSortOrder();
            activeActor.forceSortBehind = false;
        }

        SceneObjectLogger.SetStickyWarning("_actorLeft:", $"SetCurrentActor > {actorID}");

        // Starts the slot's load from the standing sprite path, passing true for left slots and
        // false for right ones, and waits for it to finish before the +N wait. A variant outside
        // the four cases loads nothing.
        switch (actor.variant)
        {
            case "Left":
                yield return StartCoroutine(_actorLeft.RoutineStart(actorID, DataPath.PATH_STANDING_SPRITE, activeUniformData.type, true));

                print("Left wait time: " + wait);
                if(wait > 0)
                {
                    yield return new WaitForSeconds(wait);
                }

                break;
            case "Left_Alt":
                yield return StartCoroutine(_actorLeft_Alt.RoutineStart(actorID, DataPath.PATH_STANDING_SPRITE, activeUniformData.type, true));

                print("Left_Alt wait time: " + wait);
                if (wait > 0)
                {
                    yield return new WaitForSeconds(wait);
                }
                break;
            case "Right":
                yield return StartCoroutine(_actorRight.RoutineStart(actorID, DataPath.PATH_STANDING_SPRITE, activeUniformData.type, false));

                print("Right wait time: " + wait);
                if (wait > 0)
                {
                    yield return new WaitForSeconds(wait);
                }
                break;
            case "Right_Alt":
                yield return StartCoroutine(_actorRight_Alt.RoutineStart(actorID, DataPath.PATH_STANDING_SPRITE, activeUniformData.type, false));

                print("Right_Alt wait time: " + wait);
                if (wait > 0)
                {
                    yield return new WaitForSeconds(wait);
                }
                break;
        }
    }

    /// <summary>
    /// A case-sensitive ordinal substring test over the whole text, so a token also matches inside
    /// longer words or longer tokens.
    /// </summary>
    public bool CheckCommand(string text, string commandCheck, int index)
    {
        return text.Contains(commandCheck);
    }

    /// <summary>
    /// Sends the selected choice's index when one is set, and otherwise the same event the screen
    /// button sends.
    /// </summary>
    public void OnPressButtonContinue()
    {
        if (_currentSelectedChoice > -1)
        {
            EventManager.TriggerEvent(new OnContinueEvent("Dialogue Choice: " + _currentSelectedChoice));
        }
        else
        {
            EventManager.TriggerEvent(new OnContinueEvent("Screen Button"));
        }

    }

    /// <summary>
    /// Cuts Actors and other images to black
    /// </summary>
    public IEnumerator FadeInFullscreenBlack(EaseType easeType, float overrideFadeTime = 0f)
    {
        // Input is blocked from the first frame. Alpha eases from its current value to 1 over
        // fullscreenFadeEaseInTime. The last step evaluates the ease once more at time divided by
        // duration, which can be slightly above 1 because the loop stops only after time passes
        // the duration: a 0.3 s fade whose last frame ends at 0.31 s gives about 1.03.
        topLevelFadeGroup.blocksRaycasts = true;

        // A positive override is written into the field, so it stays in force for later fades as
        // well.
        if (overrideFadeTime > 0f)
        {
            fullscreenFadeEaseInTime = overrideFadeTime;
        }

        float time = 0;
        Func<float, float, float, float> easeFunc = EasingFunction.GetEasingFunction(easeType);
        float startAlpha = topLevelFadeGroup.alpha;
        float endAlpha = 1f;

        while (time < fullscreenFadeEaseInTime)
        {
            topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenFadeEaseInTime);
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame(); 
        }
        topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenFadeEaseInTime);
    }

    /// <summary>
    /// Blocks input on the image group and turns both image layers off, leaving the group's alpha
    /// as it is; SwitchToBlackScreen instead sets that alpha to 1.
    /// </summary>
    public void ShowFullscreenBlack()
    {
        fullscreenImageLayoutGroup.blocksRaycasts = true;
        fullscreenImageLayer1.enabled = false;
        fullscreenImageLayer2.enabled = false;
    }

    /// <summary>
    /// The same loop as the fade-in, easing toward alpha 0 over fullscreenFadeEaseOutTime; input
    /// stays blocked until after the final step.
    /// </summary>
    public IEnumerator FadeOutFullscreenBlack(EaseType easeType)
    {
        float time = 0;
        Func<float, float, float, float> easeFunc = EasingFunction.GetEasingFunction(easeType);
        float startAlpha = topLevelFadeGroup.alpha;
        float endAlpha = 0f;

        while (time < fullscreenFadeEaseOutTime)
        {
            topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenFadeEaseOutTime);
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenFadeEaseOutTime);
        topLevelFadeGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Resets both the top fade and the image group to transparent and non-blocking and clears
    /// fullscreenImageVisible; Awake calls it at startup.
    /// </summary>
    public void ClearFullscreenFades()
    {
        topLevelFadeGroup.alpha = 0f;
        topLevelFadeGroup.blocksRaycasts = false;

        fullscreenImageLayoutGroup.alpha = 0f;
        fullscreenImageLayoutGroup.blocksRaycasts = false;
        fullscreenImageVisible = false;
    }

    /// <summary>
    /// Makes the image group fully opaque with both layers off, without changing input blocking or
    /// fullscreenImageVisible.
    /// </summary>
    public void SwitchToBlackScreen()
    {
        fullscreenImageLayoutGroup.alpha = 1f;
        fullscreenImageLayer1.enabled = false;
        fullscreenImageLayer2.enabled = false;

    }

    /// <summary>
    /// Blocks input on both groups, then reapplies both layers' transforms and sprites from
    /// imageData each frame while the top fade eases from its current alpha to 1 over
    /// fullscreenImageEaseInTime, with one final step after the loop.
    /// </summary>
    public IEnumerator FadeInFullscreenImage(EaseType easeType, FullscreenImageData imageData)
    {
        topLevelFadeGroup.blocksRaycasts = true;
        fullscreenImageLayoutGroup.blocksRaycasts = true;
        fullscreenImageLayoutGroup.interactable = true;

        float time = 0;
        Func<float, float, float, float> easeFunc = EasingFunction.GetEasingFunction(easeType);
        float startAlpha = topLevelFadeGroup.alpha;
        float endAlpha = 1f;

        while (time < fullscreenImageEaseInTime)
        {
            UpdateFullscreenImageLayer(fullscreenImageLayer1, imageData.layer1, time / fullscreenImageEaseInTime);
            UpdateFullscreenImageLayer(fullscreenImageLayer2, imageData.layer2, time / fullscreenImageEaseInTime);
            topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenImageEaseInTime);
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("HERE FADE IN");
        UpdateFullscreenImageLayer(fullscreenImageLayer1, imageData.layer1, time / fullscreenImageEaseInTime);
        UpdateFullscreenImageLayer(fullscreenImageLayer2, imageData.layer2, time / fullscreenImageEaseInTime);
        topLevelFadeGroup.alpha = easeFunc(startAlpha, endAlpha, time / fullscreenImageEaseInTime);
    }

    /// <summary>
    /// An endless zoom loop with no exit, so it runs until the coroutine is stopped. Because time
    /// accumulates, each frame subtracts 0.5 × time from layer 1's size delta (0.25 at half a
    /// second). The result is clamped to 0..35, and both axes take the clamped x, keeping the delta
    /// square. Layer 2 first gains 0.5 × deltaTime and is then treated the same way.
    /// </summary>
    public IEnumerator AnimateFullscreenImage(FullscreenImageData imageData)
    {
        topLevelFadeGroup.blocksRaycasts = true;
        fullscreenImageLayoutGroup.blocksRaycasts = true;
        fullscreenImageLayoutGroup.interactable = true;

        float borderScale = 35f;
        float slowZoomSpeed = -0.5f;

        float time = 0;
        while (true)
        {
            time += Time.deltaTime;
            RectTransform rect1 = fullscreenImageLayer1.GetComponent<RectTransform>();

            rect1.sizeDelta += new Vector2(slowZoomSpeed * time, slowZoomSpeed * time);
            rect1.sizeDelta = new Vector2(Mathf.Clamp(rect1.sizeDelta.x, 0, borderScale), Mathf.Clamp(rect1.sizeDelta.x, 0, borderScale));

            fullscreenImageLayer2.GetComponent<RectTransform>().sizeDelta -= new Vector2(slowZoomSpeed * Time.deltaTime, slowZoomSpeed * Time.deltaTime);
            RectTransform rect2 = fullscreenImageLayer2.GetComponent<RectTransform>();

            rect2.sizeDelta += new Vector2(slowZoomSpeed * time, slowZoomSpeed * time);
            rect2.sizeDelta = new Vector2(Mathf.Clamp(rect2.sizeDelta.x, 0, borderScale), Mathf.Clamp(rect2.sizeDelta.x, 0, borderScale));

            Debug.Log("HERE FADE IN");
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Places the holder from the layer's position, Z rotation and scale. It then loads the mouth
    /// sprite of the ActorData named by fullscreenImageAssetName from "Actors/" under the standing
    /// sprite path. The holder is enabled first and disabled again when the name is "none", after
    /// that lookup has run.
    /// </summary>
    public void UpdateFullscreenImageLayer(Image fullscreenImageHolder, FullscreenImageData.CGLayer layer, float t)
    {
        RectTransform rect = fullscreenImageHolder.GetComponent<RectTransform>();
        rect.localPosition = new Vector3(layer.position.x, layer.position.y, 0);
        rect.localEulerAngles = new Vector3(0f, 0f, layer.baseRotationZ);
        rect.localScale = new Vector3(layer.scale.x, layer.scale.y, 1.0f);

        fullscreenImageHolder.enabled = true;

        ActorData actorData = ActorData.ByName(layer.fullscreenImageAssetName);
        Sprite newSprite = CatalogSwitchboard.DynamicRequest<Sprite>("Actors/" + actorData.mouthSprite.spriteAsset, DataPath.PATH_STANDING_SPRITE, string.Empty);
        fullscreenImageHolder.overrideSprite = newSprite;

        if (layer.fullscreenImageAssetName == "none")
            fullscreenImageHolder.enabled = false;
    }

    /// <summary>
    /// Shows both layers at once with no fade and blocks input on the image group and both fade
    /// groups; HideFullscreenImage undoes each of these and also clears the override sprites.
    /// </summary>
    public void SetFullscreenImageOverlay(FullscreenImageData imageData)
    {
        fullscreenImageVisible = true;
        fullscreenImageLayoutGroup.blocksRaycasts = true;
        fullscreenImageLayoutGroup.alpha = 1f;
        UpdateFullscreenImageLayer(fullscreenImageLayer1, imageData.layer1, 1f);
        UpdateFullscreenImageLayer(fullscreenImageLayer2, imageData.layer2, 1f);

        fullscreenImageDialogueFadesLayoutGroup.blocksRaycasts = true;
        fullscreenImageFadeLayoutGroup.blocksRaycasts = true;
    }

    public void HideFullscreenImage()
    {
        fullscreenImageVisible = false;
        fullscreenImageLayoutGroup.blocksRaycasts = false;
        fullscreenImageLayoutGroup.alpha = 0f;
        fullscreenImageLayer1.overrideSprite = null;
        fullscreenImageLayer2.overrideSprite = null;

        fullscreenImageDialogueFadesLayoutGroup.blocksRaycasts = false;
        fullscreenImageFadeLayoutGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Keeps the panel's group invisible and non-blocking while UpdateVisuals is driven with t from
    /// 0 toward 1 over easeOutTime, then makes it visible and blocking in one step; HideMiniCG
    /// reads easeInTime instead.
    /// </summary>
    public IEnumerator ShowMiniCG(MiniCGData data)
    {
        miniCGPanel.canvasGroup.alpha = 0f;
        miniCGPanel.canvasGroup.blocksRaycasts = false;

        float time = 0;

        while (time < miniCGPanel.easeOutTime)
        {
            miniCGPanel.UpdateVisuals(data, time / miniCGPanel.easeOutTime);

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        miniCGPanel.canvasGroup.alpha = 1f;
        miniCGPanel.canvasGroup.blocksRaycasts = true;

        yield break;
    }

    public IEnumerator HideMiniCG()
    {
        // A panel already at alpha 0 is left alone. Otherwise alpha is set to 1 and eased to 0
        // through t.Arc of the normalized time, and input blocking is released at the end.
        if (miniCGPanel.canvasGroup.alpha <= 0f)
            yield break;

        miniCGPanel.canvasGroup.alpha = 1f;
        miniCGPanel.canvasGroup.blocksRaycasts = true;

        float time = 0;

        while (time < miniCGPanel.easeInTime)
        {
            miniCGPanel.canvasGroup.alpha = Mathf.Lerp(1f, 0f, t.Arc(time / miniCGPanel.easeInTime));

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        miniCGPanel.canvasGroup.alpha = 0f;
        miniCGPanel.canvasGroup.blocksRaycasts = false;

        yield break;
    }

    /// <summary>
    /// Sets up the panel for the item and drives UpdateVisuals over easeOutTime with the group
    /// hidden, then shows it, blocks input and raises ShowItemEvent once it is fully visible.
    /// SetDialogue starts HideShownItem on each new line.
    /// </summary>
    public IEnumerator ShowItem(ItemData itemToShow)
    {
        shownObjectCanvasGroup.alpha = 0f;

        shownItemPanel.Setup(itemToShow);

        float time = 0;

        while (time < shownItemPanel.easeOutTime)
        {
            shownItemPanel.UpdateVisuals(time / shownItemPanel.easeOutTime);

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        shownObjectCanvasGroup.alpha = 1f;
        shownObjectCanvasGroup.blocksRaycasts = true;

        EventManager.TriggerEvent(new ShowItemEvent());

        yield break;
    }

    /// <summary>
    /// Works like HideMiniCG, but on the shown-item group and shownItemPanel.easeInTime.
    /// </summary>
    public IEnumerator HideShownItem()
    {
        if (shownObjectCanvasGroup.alpha <= 0f)
            yield break;

        shownObjectCanvasGroup.alpha = 1f;
        shownObjectCanvasGroup.blocksRaycasts = true;

        float time = 0;

        while (time < shownItemPanel.easeInTime)
        {
            shownObjectCanvasGroup.alpha = Mathf.Lerp(1f, 0f, t.Arc(time / shownItemPanel.easeInTime));

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        shownObjectCanvasGroup.alpha = 0f;
        shownObjectCanvasGroup.blocksRaycasts = false;

        yield break;
    }

    /// <summary>
    /// Visibility and input blocking change together: true gives alpha 1 and blocking, false gives
    /// alpha 0 and no blocking; SetHeavenlyDelight and SetHoly do the same for their holders.
    /// </summary>
    public void SetFreeTime(bool freeTime)
    {
        freeTimeHolder.alpha = (freeTime == true) ? 1f : 0f;
        freeTimeHolder.blocksRaycasts = (freeTime == true) ? true : false;
    }

    public void SetHeavenlyDelight(bool heavenlyDelight)
    {
        heavenlyDelightHolder.alpha = (heavenlyDelight == true) ? 1f : 0f;
        heavenlyDelightHolder.blocksRaycasts = (heavenlyDelight == true) ? true : false;
    }

    public void SetHoly(bool holy)
    {
        holyHolder.alpha = (holy == true) ? 1f : 0f;
        holyHolder.blocksRaycasts = (holy == true) ? true : false;
    }

    /// <summary>
    /// Instantiates one button per choice under the panel, each set up with its list index and
    /// disabled. The buttons are appended to _choiceButtons, so earlier buttons remain unless
    /// ClearChoiceButtons has run. Setting the intro bool starts the panel animation, and
    /// OnDialogueChoiceIntroAnimationComplete enables the buttons.
    /// </summary>
    public void SetChoices(List<Choice> choices, bool clearDialogue)
    {
        _choicePanel.SetActive(true);
        for (int i = 0; i < choices.Count; i++)
        {
            GameObject choice = Instantiate(_choiceButtonTemplate, _choicePanel.transform);
            choice.SetActive(true);
            _choiceButtons.Add(choice.GetComponent<MenuButtonDialogueChoice>());
            choice.GetComponent<MenuButtonDialogueChoice>().Setup(i, choices[i], clearDialogue, this);
            choice.GetComponent<MenuButtonDialogueChoice>().DisableButton();
        }

        //Play Intro Animation
        _choicePanel.GetComponent<Animator>().SetBool(introChoiceAnimationName, true);
    }

    /// <summary>
    /// Stores the choice's index for OnPressButtonContinue to report.
    /// </summary>
    public void OnSelectChoice(Choice c)
    {
        _currentSelectedChoice = c.index;
    }

    public int GetCurrentChoice()
    {
        return _currentSelectedChoice;
    }

    /// <summary>
    /// Hides the panel, destroys every button object, empties the list and resets the selection to
    /// -1; Awake hooks it to both the evaluate-choice and make-choice events.
    /// </summary>
    public void ClearChoiceButtons()
    {
        _choicePanel.SetActive(false);
        foreach (var button in _choiceButtons)
        {
            Destroy(button.gameObject);
        }
        _choiceButtons.Clear();

        _currentSelectedChoice = -1;
    }

    public bool GetIsWaiting()
    {
        return _screenDialogue.IsWaiting();
    }

    public void OnDialogueChoiceIntroAnimationComplete()
    {
        introChoiceAnimationFinished = true;

        foreach (var button in _choiceButtons)
        {
            button.EnableButton();
        }
    }

    /// <summary>
    /// Deactivates every box, then activates the first one whose dialogueBoxID equals ID. With no
    /// match, the first box in the array becomes current, so the array must not be empty.
    /// </summary>
    public void SetDialogueBox(string ID)
    {
        foreach (MenuDialogueBox limb in dialogueBoxes)
        {
            limb.gameObject.SetActive(false);
        }

        foreach (MenuDialogueBox limb in dialogueBoxes)
        {
            if (limb.dialogueBoxID == ID)
            {
                _currentDialogueBox = limb;
                limb.gameObject.SetActive(true);
                return;
            }
        }

        _currentDialogueBox = dialogueBoxes[0];
        dialogueBoxes[0].gameObject.SetActive(true);
    }

    /// <summary>
    /// Showing activates the overlay, sets its renderer alpha to 0 and starts a 0.5 s cross-fade
    /// toward white at alpha 0, in scaled time and with alpha included; hiding deactivates it at
    /// once.
    /// </summary>
    public void SetMemoryOverlay(bool visible)
    {
        if (visible)
        {
            memoryOverlay.gameObject.SetActive(true);
            memoryOverlay.canvasRenderer.SetAlpha(0f);

            Color colorWhite = Color.white;
            colorWhite.a = 0f;
            memoryOverlay.CrossFadeColor(colorWhite, 0.5f, false, true);
        }
        else
        {
            memoryOverlay.gameObject.SetActive(false);
        }
    }
}
