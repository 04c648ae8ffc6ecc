/*
 * A story node in the world: the dialogue it plays and the relationship state that dialogue keeps.
 */
using UnityEngine;

public class StoryNode : MonoBehaviour
{
    [System.Serializable]
    public class DialogueState
    {
        public int relationshipLevel;
        public void SetRelationshipLevel(int level) => relationshipLevel = level;
    }

    [System.Serializable]
    public class NodeDialogueData
    {
        public DialogueState dialogueState = new DialogueState();
    }

    public NodeDialogueData dialogueData;
}
