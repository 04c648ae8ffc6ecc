/*
 * An enemy's sounds: each plays at the enemy, with a volume, a random pitch spread and a cap on
 * copies playing at once.
 */
using UnityEngine;

public class EnemySound : MonoBehaviour
{
    public bool Play(string soundID, float volume = 1f, float variancePitch = 0f, int maxCopies = -1)
    {
        return VolumeBurstChecker.PlaySFXAtPointRandomVol(soundID, transform.position, volume, volume, maxCopies);
    }
}
