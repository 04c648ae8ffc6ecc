/*
 * Shows conversations: on which side the speaker's portrait sits, and whether it is busy (an
 * image holder showing, a conversation completing, or not yet cleaned up after one).
 */
using UnityEngine;

public class ConversationController : MonoBehaviour
{
    public enum DisplayMode
    {
        Left,
        Right,
    }

    public static ConversationController Instance;
    public bool IsClean = true;
    public bool IsCompleting;
    public bool IsImageHolderActive;

    public void Awake()
    {
        Instance = this;
    }
}
