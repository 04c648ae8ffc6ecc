/*
 * The level in the scene; its geometry holders register themselves here as its art and blockout.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public LevelGeometryHolder geometryArt;
    public LevelGeometryHolder geometryBlockout;

    // The ID of the lobby level, where a resurrected player's checkpoint lies.
    public const string LOBBY = "Lobby";
}
