/*
 * Confinement areas of a level: the level selected to play, and the area the player is
 * confined in, if any.
 */
using UnityEngine;

public class ConfinementSystem : MonoBehaviour
{
    public CapCon confinementArea;
    public LevelData level;

    public bool IsInConfinementArea() => confinementArea != null;
}
