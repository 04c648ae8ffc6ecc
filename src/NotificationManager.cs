/*
 * The notifications waiting for the player; one is removed once the player acts on it (e.g. plays
 * the mission it announced). Notifications match by kind and name.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
	public static NotificationManager instance;
	public List<NotificationData> _notifications = new List<NotificationData>();

	public void Awake()
	{
		instance = this;
	}

	public void RemoveNotification(NotificationData notification)
	{
		_notifications.RemoveAll(n => n.type == notification.type && n.name == notification.name);
	}
}
