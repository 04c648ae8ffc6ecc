/*
 * Sent on the event bus when the stage sets a new dialogue line; tells whether the line
 * triggers a story beat.
 */
public class OnSetDialogueEvent
{
	public bool isBeatTriggerLine;

	public OnSetDialogueEvent(bool isBeatTriggerLine)
	{
		this.isBeatTriggerLine = isBeatTriggerLine;
	}
}
