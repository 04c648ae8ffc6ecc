/*
 * A speech bubble over an actor: its type, and for a question which of the actor's thumbnail
 * sprites it shows.
 */
using UnityEngine;

public class PlatformerAlertBubble : MonoBehaviour
{
	public enum AlertBubbleType
	{
		Alert,
		Question,
		Gift,
	}

	public AlertBubbleType _bubbleType;
	public int subTypeAndIndex;
}
