/*
 * Sent on the event bus when an actor becomes the active speaker.
 */
public class OnActiveSpeakerEvent
{
	public string actorID;

	public OnActiveSpeakerEvent(string actorID)
	{
		this.actorID = actorID;
	}
}
