/*
 * The overlay over the dialogue background (memory, free time, heavenly delight, holy): shows the
 * one chosen on its stage and hides the others.
 */
public class BackgroundOverlayPopup
{
    public enum OverlayType
    {
        None,
        Memory,
        FreeTime,
        HeavenlyDelight,
        Holy
    }

    public MenuDialogueStage _stage;
    public OverlayType _current;

    public BackgroundOverlayPopup(MenuDialogueStage stage)
    {
        _stage = stage;
    }

    public void ShowOverlay(OverlayType type)
    {
        _current = type;
        _stage.SetMemoryOverlay(type == OverlayType.Memory);
        _stage.SetFreeTime(type == OverlayType.FreeTime);
        _stage.SetHeavenlyDelight(type == OverlayType.HeavenlyDelight);
        _stage.SetHoly(type == OverlayType.Holy);
    }
}
