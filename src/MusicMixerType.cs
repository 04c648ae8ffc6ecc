/*
 * The mixer groups a sound can be played through.
 */
public enum MusicMixerType
{
    Master,
    Music,
    Fx,
    Voice,
}
