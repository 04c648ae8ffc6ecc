/*
 * Sent on the event bus once the dialogue stage has shown an item.
 */
public class ShowItemEvent
{
}
