/*
 * The mixer group a sound plays through.
 */
public enum AudioMixerChannel
{
    Sfx,
}
