/*
 * Sent on the event bus when the dialogue text is cleared.
 */
public class OnDialogueClearedEvent
{
}
