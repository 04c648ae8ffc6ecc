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
        zones = GetComponentsInChildren<AirstrikeZone>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Vector3[] GetViablePositions(int numPositions)
    {
        // Strikes around the player: in the subzones of the player's zone (of every zone when the
        // player is in none) that the player is not in.
        AirstrikeZone playerZone = GetPlayerZone();
        var candidates = new System.Collections.Generic.List<AirstrikeSubzone>();
        foreach (AirstrikeZone zone in zones)
        {
            if (playerZone != null && zone != playerZone)
            {
                continue;
            }
            foreach (AirstrikeSubzone subzone in zone.subzones)
            {
                if (!subzone.ContainsPlayer())
                {
                    candidates.Add(subzone);
                }
            }
        }
        var positions = new Vector3[candidates.Count > 0 ? numPositions : 0];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = candidates[Random.Range(0, candidates.Count)].GetViablePosition();
        }
        return positions;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AirstrikeZone GetPlayerZone()
    {
        AirstrikeZone found = null;
        foreach (AirstrikeZone zone in zones)
        {
            zone._containsPlayer = false;
            foreach (AirstrikeSubzone subzone in zone.subzones)
            {
                zone._containsPlayer |= subzone.ContainsPlayer();
            }
            if (zone._containsPlayer && found == null)
            {
                found = zone;
            }
        }
        return found;
    }
}
