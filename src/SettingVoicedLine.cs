/*
 * How the current dialogue line is voiced: whether it is being set up, and how long its voice
 * plays (voiceTime, in seconds).
 */
public class SettingVoicedLine
{
    public bool isSetting;
    public float voiceTime;

    public SettingVoicedLine(bool isSetting, float voiceTime)
    {
        this.isSetting = isSetting;
        this.voiceTime = voiceTime;
    }
}
