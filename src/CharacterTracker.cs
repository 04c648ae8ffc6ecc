/*
 * Follows the character the player leads: its position is what nearby objects react to.
 */
using UnityEngine;

public class CharacterTracker : MonoBehaviour
{
    public static CharacterTracker Instance;
    public CharacterBase Leader;

    public void Awake()
    {
        Instance = this;
    }

    public Vector3 GetTrackedPosition()
    {
        return Leader != null ? Leader.transform.position : transform.position;
    }
}
