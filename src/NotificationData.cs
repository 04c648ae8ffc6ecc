/*
 * One notification: its kind, the name of what it is about, its text, and whether that thing is available.
 */
public class NotificationData
{
	public NotificationType type;
	public string name;
	public string text;
	public bool isAvailable;

	public NotificationData(NotificationType type, string name, string text, bool isAvailable)
	{
		this.type = type;
		this.name = name;
		this.text = text;
		this.isAvailable = isAvailable;
	}
}
