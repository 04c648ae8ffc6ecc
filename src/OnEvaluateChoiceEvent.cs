/*
 * Sent on the event bus when the dialogue's current choices are evaluated.
 */
public class OnEvaluateChoiceEvent
{
}
