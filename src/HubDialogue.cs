/*
 * A dialogue of the hub: its ID, the dialogue that follows it, and whether it has played out.
 */
using UnityEngine;

public class HubDialogue : ScriptableObject
{
    public string id;
    public ScriptableObject nextDialogue;
    public bool isComplete;
}
