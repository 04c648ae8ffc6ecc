/*
 * Orders ghost triggers by their time in the recording.
 */
public partial class GhostTrigger
{
	public int CompareTo(GhostTrigger other)
	{
		return other == null ? 1 : time.CompareTo(other.time);
	}
}
