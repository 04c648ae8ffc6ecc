/*
 * Kinds of notification the menus raise (a mission became available, ...).
 */
public enum NotificationType
{
	Mission,
}
