/*
 * Asset that can be created from the editor's Create menu and holds one boss fight's tuning. This
 * covers max health, the hidden, introduction, attack, crystal and vulnerable timings, and the
 * attack and crystal wave lists. It also holds damage caps, the vulnerable card set, and
 * death-blow wave, waypoint, flight, health and drop settings.
 */
using UnityEngine;



[CreateAssetMenu]

public class BossData : ScriptableObject

{

	public int bossMaxHealth;


	public float initialHiddenTime;


	public float introductionTime;


	public float _crystalEnemySpawnDelay;


	public float attackTime;


	public BossWaveData[] attackWaves;


	public float _crystalStateMaxTime;


	public BossWaveData[] crystalWaves;


	public int flyingWithNoShieldMaxDamage;


	public float vulnerableStateMaxTime;


	public int vulnerableStateMaxDamage;


	public BossVulnerableCardSet vulnerableCardsToSpawn;


	public int deathBlowWaveIndex;


	public string deathBlowWaypointID;


	public float deathBlowFlyTime;


	public int deathBlowHP;


	public Vector3 deathPerformanceForceRotation;


	public PlayerCardData dropCardOnDeathBlow;


	public bool bossHasMechanicalHalo;


	public float defeatedWinDelay;
}
