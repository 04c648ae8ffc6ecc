// Job "debug console and cheats": Game's console takes typed text and runs GS's cheats by name; the
// frame-rate counter, GameDebug and DesignerNote as the cheats and tools reach them.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class ConsoleTests : EngineTest
{
    /// <summary>
    /// Types the text, waits a frame so the characters reach the console's input, then taps Enter
    /// and waits two frames for the command to run and its echo to be logged.
    /// </summary>
    static void Enter(string text)
    {
        InputDriver.TypeText(text);
        EngineLoop.Frame();
        InputDriver.Tap("Enter");
        EngineLoop.Frames(2);
    }

    [Fact]
    public void TheBackquoteOpensTheConsoleWhereTypedCheatsRunByName()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        GameConsole console = Game.Instance._gameConsole;
        // The backquote key toggles the console, so the second tap at the end of the test hides it
        // again.
        InputDriver.Tap("Backquote");
        EngineLoop.Frames(2);
        Assert.True(console.inputText.gameObject.activeInHierarchy);
        // The finally block sets English and a hidden counter back even if an assertion fails, so
        // later tests don't start in Portuguese with the counter showing.
        try
        {
            Enter("toggleFPSCounter");
            Enter("SetLanguage Portuguese");
            EngineLoop.Frames(300);
            // 300 frames at 60 a second make 5 seconds, so the counter reads 05.00s.
            Assert.Equal("00h 00m 05.00s 60fps", Object.FindObjectOfType<FPSCounter>().GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("MENU PRINCIPAL", GameObject.Find("Heading").GetComponent<TextMeshProUGUI>().text);
            // Each submitted command is echoed into lines with a "> " prefix, in the order it was
            // entered.
            Assert.Equal(new[] { "> toggleFPSCounter", "> SetLanguage Portuguese" }, console.lines);
        }
        finally { GS.SetLanguage(TorvaBexLocalizedTextLord.ENGLISH); GS.showFPSCounter = false; }
        InputDriver.Tap("Backquote");
        EngineLoop.Frames(2);
        Assert.False(console.logText.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AnUnknownOrFailingCommandIsLoggedAndTextTypedWhileHiddenIsDropped()
    {
        GameConsole console = new GameObject("Console").AddComponent<GameConsole>();
        // False comes back for an unknown name, a missing argument and an argument that isn't a
        // number ("three").
        Assert.False(console.RunCommand("NoSuchCheat"));
        Assert.False(console.RunCommand("SetMedalCount"));
        Assert.False(console.RunCommand("SetMedalCount three"));
        // Names match whatever their case, and the argument is taken as 1 or false, switching
        // cheat detection on and then off.
        Assert.True(console.RunCommand("UNLOCKLEVELS 1"));
        Assert.True(CheatDetection.CheatsEnabled());
        Assert.True(console.RunCommand("unlocklevels false"));
        Assert.False(CheatDetection.CheatsEnabled());
        Player player = new GameObject("Player").AddComponent<Player>();
        new GameObject("PlayerDamage").AddComponent<PlayerDamage>();
        // Taking 30 leaves 70, so the player starts at 100 health.
        Assert.True(console.RunCommand("Damage 30"));
        Assert.Equal(70f, player.health);
        Assert.True(console.RunCommand("Kill"));
        Assert.True(player.IsDead());

        // Text typed while the console is hidden never reaches its input.
        InputDriver.TypeText("Save");
        EngineLoop.Frame();
        Assert.Equal("", console.input);
        console.SetVisible(true);
        InputDriver.TypeText("SetMedalCount 2");
        EngineLoop.Frame();
        // A log written before Submit lands in lines ahead of the command's echo.
        Debug.Log("unrelated");
        console.Submit();
        Assert.Equal(2, GS.forceMedalCount);
        Assert.Equal(new[] { "unrelated", "> SetMedalCount 2" }, console.lines);
        Assert.Equal(GameConsole.PROMPT, console.inputText.text);
        // The forced medal count is shared game state, so it goes back to 0 for other tests.
        GS.forceMedalCount = 0;
    }

    [Fact]
    public void TheCounterHidesItsChildrenWhenToggledOffAndRestartsItsClockWhenOn()
    {
        var go = new GameObject("FPSCounter");
        go.AddComponent<TextMeshProUGUI>();
        FPSCounter counter = go.AddComponent<FPSCounter>();
        GameObject frame = new GameObject("Frame");
        frame.transform.SetParent(go.transform, false);
        GS.ToggleFPSCounter();
        EngineLoop.Frames(60);
        Assert.True(frame.activeSelf);
        GS.ToggleFPSCounter();
        EngineLoop.Frame();
        Assert.False(frame.activeSelf);
        // Switching the counter off clears both its display string and its text.
        Assert.Equal("", counter.display);
        Assert.Equal("", counter.m_Text.text);
        GS.ToggleFPSCounter();
        EngineLoop.Frames(30);
        GS.showFPSCounter = false;
        // After 30 frames the clock reads 0.50 s and not more, so switching the counter on again
        // restarts it from zero.
        Assert.StartsWith("00h 00m 00.50s", counter.m_Text.text);
    }

    [Fact]
    public void GameDebugPassesErrorsToLogErrorAndKeepsBraces()
    {
        var logged = new System.Collections.Generic.List<(string, LogType)>();
        Application.LogCallback record = (text, stack, type) => logged.Add((text, type));
        Application.logMessageReceived += record;
        GameDebug.Log(LogType.Error, "bad {0}");
        GameDebug.Log(LogType.Warning, "odd {x}");
        Application.logMessageReceived -= record;
        // The braces come through unchanged, and each message is logged with the type that was
        // passed in.
        Assert.Equal(new[] { ("bad {0}", LogType.Error), ("odd {x}", LogType.Warning) }, logged);
    }

    [Fact]
    public void DesignerNotesSetAndCheckTheStatusOfEveryActiveNote()
    {
        DesignerNote a = new GameObject("A").AddComponent<DesignerNote>();
        new GameObject("B").AddComponent<DesignerNote>();
        DesignerNote hidden = new GameObject("C").AddComponent<DesignerNote>();
        hidden.gameObject.SetActive(false);
        DesignerNote.SetAllStatus(DesignerNote.Status.Complete, true);
        Assert.True(DesignerNote.GetAllStatus(DesignerNote.Status.Complete));
        // The inactive note is left out of SetAllStatus and keeps Unaddressed.
        Assert.Equal(DesignerNote.Status.Unaddressed, hidden.noteStatus);
        a.noteStatus = DesignerNote.Status.NeedsReview;
        // A single active note that isn't Complete makes GetAllStatus false.
        Assert.False(DesignerNote.GetAllStatus(DesignerNote.Status.Complete));
        Assert.Equal(Color.yellow, a.GetGizmoColor());
    }
}
