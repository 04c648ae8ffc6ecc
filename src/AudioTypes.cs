/*
 * Kinds used when audio is created on a channel: how the new sound plays against what the channel
 * already plays, and the named channels.
 */
public static class AudioTypes
{
    public enum ChannelPlayback
    {
        Additive
    }

    public enum AudioInstances
    {
        BGChannel3
    }
}
