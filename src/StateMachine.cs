/*
 * The dialogue's shared state: the voicing of the line being set and the active dialogue line
 * (which of its voiced lines plays).
 */
public static class StateMachine
{
    public class DialogueLine
    {
        public int voicedDialogueLineIndex;
    }

    public static SettingVoicedLine settingVoicedLine = new SettingVoicedLine(false, 0f);
    public static DialogueLine activeDialogueLine = new DialogueLine();
}
