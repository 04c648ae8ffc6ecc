/*
 * Serializable settings for one boss wave. They set the waypoint the boss moves to, its weapons
 * and attack delay, and an optional portal. They also control the vulnerable state and its
 * overrides, the hand-of-god state, the event names raised at wave start and on vulnerability, and
 * a music pause flag.
 */
using UnityEngine;

[System.Serializable]
public class BossWaveData
{
    public string waveID;

    public string moveToWaypointID;

    public string weaponID;

    public string[] weaponCycleIDs;

    public float delayBeforeStartAttacking;

    public bool opensPortal;
    public EnvironmentPortal.EnvironmentPortalData portalData;

    [Tooltip("If true, boss will enable a platform during the vulnerable state")]
    public bool spawnVulnerablePlatform;

    [Tooltip("When completing this crystal wave, go directly to the next attack wave rather than playing the Vulnerable state")]
    public bool skipVulnerableState = false;

    [Tooltip("If skipping Vulnerable state, check this option to disable Boss shield until the next Crystal Wave")]
    public bool disableShieldOnWaveComplete = false;

    public int flyingWithNoShieldMaxDamage_Override = 0;

    public float vulnerableStateMaxTime_Override = 0f;
    public int vulnerableStateMaxDamage_Override = 0;

    /// <summary>
    /// This flag pairs with the card set on the next line, which holds the replacement cards.
    /// </summary>
    public bool overrideVulnerableCardsToSpawn = false;
    public BossVulnerableCardSet vulnerableCardsToSpawn_Override;

    public bool skipCrystalSpawnAnimation = false;

    public HandofGodController.State handOfGodState;

    public string triggerEvent_OnVulnerable;
    public string triggerEvent_OnWaveStart;
    public bool pauseMusic;
}
