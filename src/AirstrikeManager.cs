/*
 * Holds an array of AirstrikeZone references and answers two queries over them: a requested number
 * of positions returned as Vector3s, and the zone the player is in.
 */
using UnityEngine;

public class AirstrikeManager : MonoBehaviour
{
    public AirstrikeZone[] zones;

    /// <summary>
    /// Unity calls OnValidate in the editor when the script loads or an inspector value changes,
    /// and never in a built player.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Vector3[] GetViablePositions(int numPositions)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AirstrikeZone GetPlayerZone()
    {
        throw null;
    }
}
