/*
 * Runs the level's ending dialogue through the main menu's dialogue player; ReadyToEscape turns
 * true once it has finished (at once when there is none), so the mission can be completed.
 */
using UnityEngine;

public class DialogueController : MonoBehaviour
{
    public static DialogueController Instance;
    public static bool ReadyToEscape = true;

    public void Awake()
    {
        Instance = this;
    }

    public void StartEndingDialogue(string conversationID)
    {
        ReadyToEscape = false;
        if (string.IsNullOrEmpty(conversationID) || MainMenu.Instance() == null || !MainMenu.Instance().PlayDialogue(conversationID, () => ReadyToEscape = true))
            ReadyToEscape = true;
    }
}
