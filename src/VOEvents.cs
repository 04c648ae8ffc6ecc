/*
 * The voice-over events enemies trigger, and playing one.
 */
public static class VOEvents
{
    /// <summary>
    /// Each id below is its constant's name with VO_ in front.
    /// </summary>
    public const string ENEMY_TELEFRAG_SHOCKER_DISARMED = "VO_ENEMY_TELEFRAG_SHOCKER_DISARMED";
    public const string ENEMY_GROUND_SHOCKER_ALERT = "VO_ENEMY_GROUND_SHOCKER_ALERT";
    public const string ENEMY_ELECTRIC_BUBBLE_BURST = "VO_ENEMY_ELECTRIC_BUBBLE_BURST";
    public const string ENEMY_UFO_DAMAGED = "VO_ENEMY_UFO_DAMAGED";

    /// <summary>
    /// Plays the event id through AudioManager like any sound effect; nothing checks that the id is
    /// one of these constants.
    /// </summary>
    public static void Play(string voEvent)
    {
        AudioManager.PlayAudio(voEvent, false);
    }
}
