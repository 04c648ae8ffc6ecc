/*
 * A character placed in the story world, with the story node it plays and its behaviour.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
    public StoryNode storyNode;
    public MonoBehaviour ai;
}
