/*
 * A non-player character's behaviour; its story content is unlocked or not.
 */
using UnityEngine;

public class NPC_AI : MonoBehaviour
{
    public bool _storyUnlocked;
}
