/*
 * Dialogue switches: debugDialogues shows dialogue debug info.
 */
public static class AliceDialogue
{
    public static bool debugDialogues;
}
