// Job "rebind": the controls panel's button opens the control mapper; a binding's click starts an
// interactive rebind of an NWControls action, the next key becomes the binding, apply keeps the
// overrides in the prefs and the next start loads them. Then the popup's rules: a key in use waits for
// replace or cancel, the countdown and Escape cancel, clear empties and reset restores the default.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class RebindTests : EngineTest
{
    // Rows of the grid: three cells a row (keyboard, mouse, gamepad); Jump is row 0, Move Forward row 4.
    const int JumpKeyboard = 0, MoveForwardKeyboard = 12;

    static UI.ControlMapper OpenMapper()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(120);
        MainMenu.Instance().OnPressButtonOptions();
        EngineLoop.Frames(30);
        MainMenu.Instance()._screenOptions.OnSelectPanel(0);
        EngineLoop.Frame();
        MainMenu.Instance()._screenOptions.GetComponentInChildren<ButtonUIPrefab>().OnButtonPressed();
        EngineLoop.Frames(30);
        return MainMenu.Instance()._screenOptionsRebind.ControlMapper;
    }

    static string Text(UI.RebindAction cell) => cell.m_BindingText.text;

    [Fact]
    public void TheNextKeyBecomesTheBindingAndTheNextStartLoadsIt()
    {
        UI.ControlMapper mapper = OpenMapper();
        Assert.True(mapper.IsOpen);
        Assert.Equal("Space", Text(mapper.rebindActions[JumpKeyboard]));
        mapper.rebindActions[JumpKeyboard].StartInteractiveRebind();
        Assert.True(mapper.IsRebindPopupOpen);
        Assert.Equal("Press a key", mapper.RebindPopup.RebindPrompt.textMeshProUGUI.text);
        InputDriver.Tap("p");
        EngineLoop.Frames(2);
        Assert.False(mapper.IsRebindPopupOpen);
        Assert.Equal("P", Text(mapper.rebindActions[JumpKeyboard]));
        Assert.True(mapper.IsRebindsDirty);
        mapper.ApplyChanges();
        Assert.Contains("<Keyboard>/p", GameDataManager.prefs.controlOverrideJson);

        EngineLoop.Reset();
        ResetGameStatics();
        mapper = OpenMapper();
        Assert.Equal("<Keyboard>/p", mapper.InputActionAsset.FindAction("Jump").bindings[0].effectivePath);
        Assert.Equal("P", Text(mapper.rebindActions[JumpKeyboard]));
    }

    // A key bound to another action waits: cancel refuses it, replace takes it and clears the other.
    [Fact]
    public void AKeyInUseIsRefusedOnCancelAndTakenOnReplace()
    {
        UI.ControlMapper mapper = OpenMapper();
        UI.RebindAction jump = mapper.rebindActions[JumpKeyboard];
        jump.StartInteractiveRebind();
        InputDriver.Tap("w");
        EngineLoop.Frames(2);
        Assert.True(mapper.IsRebindPopupOpen);
        mapper.RebindPopup.OnCancelButton();
        Assert.False(mapper.IsRebindPopupOpen);
        Assert.Equal("Space", Text(jump));
        Assert.Equal("W", Text(mapper.rebindActions[MoveForwardKeyboard]));

        jump.StartInteractiveRebind();
        InputDriver.Tap("w");
        EngineLoop.Frames(2);
        mapper.RebindPopup.OnReplaceButton();
        Assert.Equal("W", Text(jump));
        Assert.Equal(UI.RebindAction.LABEL_REBIND_EMPTY, Text(mapper.rebindActions[MoveForwardKeyboard]));
        mapper.ReturnToDefaults();
        Assert.Equal("Space", Text(jump));
        Assert.Equal("W", Text(mapper.rebindActions[MoveForwardKeyboard]));
    }

    // The countdown and Escape cancel the rebind; clear empties the binding and reset restores the default.
    [Fact]
    public void TheCountdownAndEscapeCancelClearEmptiesAndResetRestores()
    {
        UI.ControlMapper mapper = OpenMapper();
        UI.RebindAction jump = mapper.rebindActions[JumpKeyboard];
        jump.StartInteractiveRebind();
        EngineLoop.Frames(Mathf.CeilToInt(mapper.RebindPopup.m_RebindTime * 60f) + 2);
        Assert.False(mapper.IsRebindPopupOpen);
        InputDriver.Tap("p");
        EngineLoop.Frames(2);
        Assert.Equal("Space", Text(jump));

        jump.StartInteractiveRebind();
        InputDriver.Tap("escape");
        EngineLoop.Frames(2);
        Assert.False(mapper.IsRebindPopupOpen);
        Assert.Equal("Space", Text(jump));

        jump.StartInteractiveRebind();
        mapper.RebindPopup.OnClearButton();
        Assert.Equal(UI.RebindAction.LABEL_REBIND_EMPTY, Text(jump));
        jump.StartInteractiveRebind();
        mapper.RebindPopup.OnResetButton();
        Assert.Equal("Space", Text(jump));
        Assert.False(mapper.InputActionAsset.FindAction("Jump").bindings[0].hasOverrides);
    }
}
