/*
 * The channels a dialogue push plays on.
 */
public enum DIALOGUE_CHANNELS_FULL
{
    Default,
    Director,
    Tutorial,
}
