/*
 * The played character's side of the Book of Life: how far its running opens the book (0 to 1).
 */
using UnityEngine;

public class CharacterAnimationBookOfLife : MonoBehaviour
{
    public float _openFactor;

    public float GetBookOfLifeOpenFactor()
    {
        return Mathf.Clamp01(_openFactor);
    }
}
