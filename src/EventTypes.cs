/*
 * The events raised through TorvaBexEventMgr.
 */
public enum EventTypes
{
	SelectTypeChanged,
}
