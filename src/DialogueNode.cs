/*
 * One dialogue of the dialogue data, named by its ID.
 */
[System.Serializable]
public class DialogueNode
{
    public string id;
}
