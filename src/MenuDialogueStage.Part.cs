/*
 * The missing half of the dialogue stage: finds the actor slot that plays an actor variant
 * ("Left", "Left_Alt", "Right", "Right_Alt"), and the stage's popups and parts the dialogue
 * screen drives (dialogue, read log, choices, overlays, still images, relationship popups).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AxKEasing;
using Ink.Runtime;
using TMPro;
using UnityEngine;

public partial class MenuDialogueStage
{
    // Prints the dialogue lines in the current dialogue box; _completedSentence once a line is shown.
    public class DialoguePopup
    {
        /// <summary>
        /// Set by _dialoguePopup when the popup is created, so every method here reaches the stage
        /// through it.
        /// </summary>
        public MenuDialogueStage _stage;
        /// <summary>
        /// Starts true, so before any line is shown the popup counts as finished; DisplayDialogue
        /// holds it false only while its line prints.
        /// </summary>
        public bool _completedSentence = true;

        /// <summary>
        /// Marks the line done without waiting for the dialogue box, and clears the flag that
        /// TypeText sets on the speed overlay.
        /// </summary>
        public void _FinishTypingAndAdvanceStory()
        {
            _stage._speedTextOverlay._anyCharacterFinishedShowing = false;
            _completedSentence = true;
        }

        /// <summary>
        /// When a speaker is given, emotes must not be null; the emotion is applied only if it
        /// holds a non-null entry for that speaker, such as the one-entry map SetSpokenTo returns.
        /// </summary>
        public IEnumerator DisplayDialogue(string text, string speakerID, Dictionary<string, EmoteActionData> emotes)
        {
            _completedSentence = false;
            if (speakerID != null)
            {
                // The speaker becomes the stage's active actor before the box prints, and
                // GiftPopup later spends gifts on this ID.
                _stage.activeActorID = speakerID;
                if (emotes.TryGetValue(speakerID, out EmoteActionData emote) && emote != null) _stage.SetEmotion(emote._emotion, speakerID, emote._isCutin);
            }
            // The second argument is true when the stage has a voiceover object.
            yield return _stage.CurrentDialogueBox.ReadDialogueRoutine(text, _stage._voiceoverObject != null);
            _completedSentence = true;
        }
    }

    // The log of what was said and chosen in the story.
    public class ReadLogPopup
    {
        public List<string> _entries = new List<string>();
        public void ClearActions() => _entries.Clear();
        /// <summary>
        /// Chosen actions are logged with a "&gt; " prefix so they stand apart from spoken lines.
        /// </summary>
        public void RecordAction(string action) => _entries.Add("> " + action);
        /// <summary>
        /// An empty eventText adds no line and a null speaker adds no prefix; eventText "Rain" with
        /// speaker ID "a" and text "Hi" gives "Rain\na: Hi".
        /// </summary>
        public void RecordDialogue(string text, string eventText, ActorData speaker) => _entries.Add((eventText != "" ? eventText + "\n" : "") + (speaker != null ? speaker.ID + ": " : "") + text);
    }

    // The choices of the story, one MenuButtonDialogueChoice each (the stage's SetChoices), keyed by its text.
    public class ActionPanel
    {
        public MenuDialogueStage _stage;

        /// <summary>
        /// SetChoices runs first so that _choiceButtons holds the buttons for these choices; each
        /// button's text component then maps to a one-element list holding that button's choice.
        /// </summary>
        public Dictionary<TMP_Text, List<Choice>> OpenActionPanel(List<Choice> choices)
        {
            Dictionary<TMP_Text, List<Choice>> source = new Dictionary<TMP_Text, List<Choice>>();
            _stage.SetChoices(choices, false);
            foreach (MenuButtonDialogueChoice button in _stage._choiceButtons)
                source[button._text] = new List<Choice> { button._choice };
            return source;
        }

        /// <summary>
        /// Only the first choice's index is sent to the story, so choices must hold at least one
        /// element; the buttons are cleared after the story advances, and the routine waits one
        /// frame.
        /// </summary>
        public IEnumerator ExecuteChoice(List<Choice> choices)
        {
            _stage._screenDialogue._story.ChooseChoiceIndex(choices[0].index);
            _stage.ClearChoiceButtons();
            yield return null;
        }
    }

    // The list the choices are shown in, in order.
    public class QuestLogScreen
    {
        public List<TMP_Text> _visibleTabItems = new List<TMP_Text>();

        public IEnumerator AddNewActionsRoutine(Dictionary<TMP_Text, List<Choice>> choiceSource)
        {
            // Cleared first, so the list holds only the texts of the latest choice map, in the
            // dictionary's enumeration order.
            _visibleTabItems.Clear();
            _visibleTabItems.AddRange(choiceSource.Keys);
            yield return null;
        }

        public IEnumerator UpdateActionsRoutine(bool show, bool animate)
        {
            // An item is hidden only when show and animate are both false.
            foreach (TMP_Text item in _visibleTabItems) item.gameObject.SetActive(show || animate);
            yield return null;
        }
    }

    // Hands the hub actions chosen during a cutscene to the story.
    public class CutscenePopup
    {
        public event Action<HubAction> OnHubActionChosen;
        public event Action<HubAction> OnHubActionChosenWithPopup;

        public void ChooseHubAction(HubAction action, bool withPopup)
        {
            if (withPopup) OnHubActionChosenWithPopup?.Invoke(action);
            else OnHubActionChosen?.Invoke(action);
        }

        /// <summary>
        /// Drops every subscriber of both events, so listeners must subscribe again before the next
        /// hub action is chosen.
        /// </summary>
        public void ClearChoicesSystem()
        {
            OnHubActionChosen = null;
            OnHubActionChosenWithPopup = null;
        }
    }

    public class MiniCGPopup
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// The ID is loaded from Resources on each call, and the stage's own coroutine shows the
        /// result.
        /// </summary>
        public void DisplayMiniCG(string miniCGID, string option) => _stage.StartCoroutine(_stage.ShowMiniCG(Resources.Load<MiniCGData>(miniCGID)));
        public void HidePopups() => _stage.StartCoroutine(_stage.HideMiniCG());
    }

    public class StillImagePopup
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// The image is loaded from Resources by ID and faded in with an ease-in-out curve; hiding
        /// goes through the stage without a coroutine.
        /// </summary>
        public void DisplayImage(string imageID, string option) => _stage.StartCoroutine(_stage.FadeInFullscreenImage(EaseType.EaseInOutQuad, Resources.Load<FullscreenImageData>(imageID)));
        public void HidePopups() => _stage.HideFullscreenImage();
    }

    public class ItemTextPopup
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// The item is looked up by name on each call before the stage shows it.
        /// </summary>
        public void OpenPopupWithText(string itemID) => _stage.StartCoroutine(_stage.ShowItem(ItemData.ByName(itemID)));
        public void ClosePopup() => _stage.StartCoroutine(_stage.HideShownItem());
    }

    // The text typed fast over the dialogue while fast-forwarding.
    public class SpeedTextOverlay
    {
        public bool isTyping;
        public bool _anyCharacterFinishedShowing;
        public string text = "";
    }

    // Shows the relationship gains (text, gain, character ID) one after another.
    public class NewRelationshipPopup
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// Each entry is text, gain and character ID, shown in queue order.
        /// </summary>
        public List<Tuple<string, int, string>> _queue = new List<Tuple<string, int, string>>();

        public void Purge() => _queue.Clear();

        /// <summary>
        /// Each pass shows the holder for 1.5 seconds and then drops the head. Three entries give
        /// three passes (4.5 seconds) before the holder is hidden. Entries queued by another call
        /// while this runs extend the loop, and Purge ends it after the current wait.
        /// </summary>
        public IEnumerator ShowRelationshipGainPopupRoutine(IEnumerable<Tuple<string, int, string>> popups)
        {
            _queue.AddRange(popups);
            while (_queue.Count > 0)
            {
                _stage.relationshipHolder.SetActive(true);
                // The open-popup count goes up before the wait and down after it, so it stays
                // balanced across passes.
                _stage.popupHolder._numActives++;
                yield return new WaitForSeconds(1.5f);
                _stage.popupHolder._numActives--;
                // Guarded because Purge may have emptied the queue during the wait.
                if (_queue.Count > 0) _queue.RemoveAt(0);
            }
            _stage.relationshipHolder.SetActive(false);
        }
    }

    // Spends the gifts the story gives: each one adds the active actor's relationship XP (RelationshipStats.GiveGift); the spend saves.
    public class GiftPopup
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// A count of zero or less does nothing. Each gift calls GiveGift on the active actor's
        /// stats (skipped when there is no save or no stats) and always calls OnGiftSpend, so a
        /// count of 2 gives two calls of each.
        /// </summary>
        public void ExecuteGift(int count)
        {
            for (int i = 0; i < count; i++)
            {
                TorvaBexSaveManager.current?.GetActorStats(_stage.activeActorID)?.GiveGift();
                GameDataManager.OnGiftSpend(_stage.activeActorID);
            }
        }
    }

    public class OverlayPopup
    {
        public bool _active;
        public bool IsPopupActive() => _active;
    }

    // How many popups are open.
    public class PopupHolder
    {
        public int _numActives;
    }

    // The background: fades to the location's background.
    public class BackgroundSystem
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// With animate, the screen fades to black, the location is set and the screen fades back;
        /// without it, only the location is set, and only when the main menu exists.
        /// </summary>
        public IEnumerator TransitionBG(LocationData location, bool animate)
        {
            if (animate) yield return _stage.FadeInFullscreenBlack(EaseType.EaseInOutQuad);
            if (MainMenu._instance != null) MainMenu._instance._currentLocation = location;
            if (animate) yield return _stage.FadeOutFullscreenBlack(EaseType.EaseInOutQuad);
        }
    }

    // Finds the actors on stage by their IDs.
    public class ActorDisplaySystem
    {
        public MenuDialogueStage _stage;
        /// <summary>
        /// A new array on each read, in the order Left, Left_Alt, Right, Right_Alt; slots may be
        /// null.
        /// </summary>
        public MenuScreenDialogueActor[] Actors => new[] { _stage._actorLeft, _stage._actorLeft_Alt, _stage._actorRight, _stage._actorRight_Alt };
        /// <summary>
        /// Returns the first slot whose current actor ID matches, or null.
        /// </summary>
        public MenuScreenDialogueActor GetActorByID(string actorID) => Actors.FirstOrDefault(a => a != null && a.GetCurrentActorID() == actorID);
        /// <summary>
        /// Keeps the order of the IDs and drops those with no actor on stage, so ["a","x"] with
        /// only "a" on stage gives one actor.
        /// </summary>
        public List<MenuScreenDialogueActor> GetAllActorsWithID(List<string> actorIDs) => actorIDs.Select(GetActorByID).Where(a => a != null).ToList();
    }

    /// <summary>
    /// Each backing field stays null until its property is first read.
    /// </summary>
    DialoguePopup __dialoguePopup;
    ReadLogPopup __readLogPopup;
    ActionPanel __actionPanel;
    QuestLogScreen __questLogScreen;
    CutscenePopup __cutscenePopup;
    MiniCGPopup __miniCGPopup;
    StillImagePopup __stillImagePopup;
    ItemTextPopup __itemTextPopup;
    SpeedTextOverlay __speedTextOverlay;
    NewRelationshipPopup __newRelationshipPopup;
    GiftPopup __giftPopup;
    OverlayPopup __overlayPopup;
    PopupHolder __popupHolder;
    BackgroundSystem __backgroundSystem;
    ActorDisplaySystem __actorDisplaySystem;
    BackgroundOverlayPopup __backgroundOverlayPopup;

    /// <summary>
    /// Each property creates its part on first read and then returns that same instance; parts that
    /// need the stage get this one.
    /// </summary>
    public DialoguePopup _dialoguePopup => __dialoguePopup ??= new DialoguePopup { _stage = this };
    public ReadLogPopup _readLogPopup => __readLogPopup ??= new ReadLogPopup();
    public ActionPanel _actionPanel => __actionPanel ??= new ActionPanel { _stage = this };
    public QuestLogScreen _questLogScreen => __questLogScreen ??= new QuestLogScreen();
    public CutscenePopup _cutscenePopup => __cutscenePopup ??= new CutscenePopup();
    public MiniCGPopup _miniCGPopup => __miniCGPopup ??= new MiniCGPopup { _stage = this };
    public StillImagePopup _stillImagePopup => __stillImagePopup ??= new StillImagePopup { _stage = this };
    public ItemTextPopup _itemTextPopup => __itemTextPopup ??= new ItemTextPopup { _stage = this };
    public SpeedTextOverlay _speedTextOverlay => __speedTextOverlay ??= new SpeedTextOverlay();
    public NewRelationshipPopup _newRelationshipPopup => __newRelationshipPopup ??= new NewRelationshipPopup { _stage = this };
    public GiftPopup _giftPopup => __giftPopup ??= new GiftPopup { _stage = this };
    public OverlayPopup _overlayPopup => __overlayPopup ??= new OverlayPopup();
    public PopupHolder popupHolder => __popupHolder ??= new PopupHolder();
    public BackgroundSystem _backgroundSystem => __backgroundSystem ??= new BackgroundSystem { _stage = this };
    public ActorDisplaySystem _actorDisplaySystem => __actorDisplaySystem ??= new ActorDisplaySystem { _stage = this };
    public BackgroundOverlayPopup _backgroundOverlayPopup => __backgroundOverlayPopup ??= new BackgroundOverlayPopup(this);

    // A menu screen of the scene by its type.
    public T GetScreen<T>() where T : MenuScreen => FindObjectOfType<T>(true);

    // Fades the screen to black (or back); no time is at once.
    public IEnumerator BlackoutRoutine(bool black, float time)
    {
        // Blacking out with zero or negative time shows black at once; fading back ignores time.
        if (black && time <= 0f) ShowFullscreenBlack();
        else if (black) yield return FadeInFullscreenBlack(EaseType.EaseInOutQuad, time);
        else yield return FadeOutFullscreenBlack(EaseType.EaseInOutQuad);
    }

    // Puts the line's cast on the stage, each actor on the slot of its side variant (the others cleared), then shows
    // each with its emotion and, where the modes match the actors, its mode.
    public void DisplayActors(List<string> actorIDs, List<Emotion> emotes, List<string> modes, bool modesValid)
    {
        // Each variant takes the first non-empty ID whose actor data has that variant, or "none".
        // IDs [x, "", y] with x Right and y Left give [y, none, x, none]; IDs without actor data
        // fill no slot.
        string[] slots = new[] { "Left", "Left_Alt", "Right", "Right_Alt" }
            .Select(variant => actorIDs.FirstOrDefault(id => id != "" && ActorData.ByName(id)?.variant == variant) ?? "none").ToArray();
        MenuScreenDialogueActor.Mode speaker = MenuScreenDialogueActor.Mode.Speaker;
        // The stage is reset only when at least one slot is filled, and every slot starts in
        // Speaker mode.
        if (slots.Any(id => id != "none"))
            StartCoroutine(SetActors(slots[0], slots[1], slots[2], slots[3], speaker, speaker, speaker, speaker));
        // Indexed so that emotes and modes line up with actorIDs; shorter lists leave later actors
        // unchanged.
        for (int i = 0; i < actorIDs.Count; i++)
        {
            if (actorIDs[i] == "") continue;
            if (i < emotes.Count) SetEmotion(emotes[i], actorIDs[i], false);
            // Modes are parsed case-insensitively, and a name that parses to no mode is skipped.
            if (modesValid && i < modes.Count && Enum.TryParse(modes[i], true, out MenuScreenDialogueActor.Mode mode)) SetActorMode(actorIDs[i], false, mode);
        }
    }

    public void TypeText(string text)
    {
        _speedTextOverlay.text = text;
        _speedTextOverlay._anyCharacterFinishedShowing = true;
    }

    public void StopSpeakingAll()
    {
        // Empty slots are skipped.
        foreach (MenuScreenDialogueActor actor in _actorDisplaySystem.Actors) if (actor != null) actor.StopAnimation();
    }

    // The speaker (first actor of the line) with the emote it speaks with; plays its reaction.
    public Dictionary<string, EmoteActionData> SetSpokenTo(List<MenuScreenDialogueActor> actors, string reaction, EmoteActionData emote, List<Emotion> emotes, List<string> actorIDs, List<string> modes)
    {
        // The map has at most one entry, keyed by the first actor ID; it stays empty when there
        // are no IDs or the first one is empty.
        Dictionary<string, EmoteActionData> config = new Dictionary<string, EmoteActionData>();
        if (actorIDs.Count == 0 || actorIDs[0] == "") return config;
        // With no emote given, a new one takes the first emotion, or Default when emotes is empty.
        config[actorIDs[0]] = emote ?? new EmoteActionData { _emotion = emotes.Count > 0 ? emotes[0] : Emotion.Default };
        // An empty reaction plays nothing.
        if (reaction != "") PlayReaction(actorIDs[0], reaction, true);
        return config;
    }

    public void _ResetActorPositions() => ClearCutIns(true);

    /// <summary>
    /// Any unlisted variant, "Left" included, falls to the left slot.
    /// </summary>
    public MenuScreenDialogueActor GetActorByVariant(string variant)
    {
        switch (variant)
        {
            case "Left_Alt":
                return _actorLeft_Alt;
            case "Right":
                return _actorRight;
            case "Right_Alt":
                return _actorRight_Alt;
            default:
                return _actorLeft;
        }
    }
}
