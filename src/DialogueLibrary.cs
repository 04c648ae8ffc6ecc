/*
 * The dialogues the player has played, by ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueLibrary : MonoBehaviour
{
    public HashSet<string> played = new HashSet<string>();

    public bool GetPlayedStatus(string id) => played.Contains(id);
}
