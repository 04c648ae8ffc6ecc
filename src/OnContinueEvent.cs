/*
 * Sent on the event bus when the dialogue continues; source says what made it continue.
 */
public class OnContinueEvent
{
	public string source;

	public OnContinueEvent(string source)
	{
		this.source = source;
	}
}
