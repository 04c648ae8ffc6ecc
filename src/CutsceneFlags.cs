/*
 * The story variable that collects the flag bits of the cutscenes played (LocationCutsceneData.OnCompleteFlag).
 */
public static class CutsceneFlags
{
    public const string VAR_NAME = "cutscene_flags";
}
