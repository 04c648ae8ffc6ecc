/*
 * A serializable link from a level index to a dialogue ID, with a flag for playing it before the
 * level.
 */
using System;

[Serializable]
public class MissionDialogue {
    public int levelIndex;
    public string dialogueID;
    public bool playBeforeLevel;
}
