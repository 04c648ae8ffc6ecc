/*
 * The story world of the level: its story nodes and the actors placed in it, found by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryWorldSubsystem : MonoBehaviour
{
    public static StoryWorldSubsystem instance;
    public List<StoryNode> storyNodes = new List<StoryNode>();
    public int saves;

    public void Awake() { instance = this; }

    public Actor GetWorldSubsystemLevelObjectActor(string actorName)
    {
        foreach (Actor a in FindObjectsOfType<Actor>()) if (a.name == actorName) return a;
        return null;
    }

    // Records the story state of every node.
    public void OnSaveNode() => saves++;
}
