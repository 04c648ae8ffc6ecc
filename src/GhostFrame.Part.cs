/*
 * Orders ghost frames by their time in the recording.
 */
public partial class GhostFrame
{
	public int CompareTo(GhostFrame other)
	{
		return other == null ? 1 : time.CompareTo(other.time);
	}
}
