/*
 * A Unity component that holds only one public flag, activeInGame, for other code to read.
 */
using UnityEngine;

public class LevelGeometry : MonoBehaviour {
    public bool activeInGame;
}
