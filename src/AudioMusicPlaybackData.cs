/// <summary>
/// Stores the last recorded music playback timestamp.
/// </summary>
public class AudioMusicPlaybackData
{
    public float lastTimestamp;
}
