/*
 * Sent on the event bus when the player makes a dialogue choice.
 */
public class OnMakeChoiceEvent
{
}
