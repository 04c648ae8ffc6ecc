/*
 * Spawn point for one enemy chosen at random from validTypes. SpawnDelay picks the type, and
 * SpawnRoutine waits out the delay before starting the enemy, or despawns it if the spawn was
 * cancelled. It then waits for the shared world progress bar to hide, raises a game event if it
 * cancelled, and destroys the spawner's own object. A static reference caches the progress bar
 * found under the UI manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemySpawner : MonoBehaviour
{
	public enum BossWeaponWave
	{
		None = 0,
		EveryWave = 1,
		Wave_A = 2,
		Wave_B = 3
	}

	public Enemy.Type[] validTypes;

	public bool isStatic;

	public Transform followTransformOnSpawn;

	public bool overrideForcefieldRadius;

	public float forcefieldRadiusOverride;

	public EnemyTripwire.TripwireType tripwireType;

	public bool tripwireIsDynamic;

	[Tooltip("Overrides LOD group transition distances on Switch")]
	public LODGroup SwitchTripWireOverrideLodGroup;

	[Tooltip("If this property is true, this enemy will only be spawned by the demon spawner boss weapon")]
	public BossWeaponWave spawnedByBossWeaponWave;

	[HideInInspector]
	public string waypointSetID;

	public GameObject _enemyObj;

	public Enemy _enemy;

	public ProgressBar _spawnProgressBar;

	public const string PROGRESS_BAR_PATH = "WorldProgressBar";

	public static GameObject progressBarObject;

	public bool _hasSpawnedEnemy;

	public EnemyManager _enemyManager;

	public bool _cancelSpawnRoutine;

	public static GameObject ProgressBar
	{
		get
		{
			// Until Awake caches the bar, each read searches the UI manager for it again and
			// returns null if there is no UI manager.
			if (progressBarObject == null)
			{
				GameObject result = null;
				if (UIManager.Instance != null && UIManager.Instance.transform != null)
				{
					result = UIManager.Instance.transform.Find("WorldProgressBar").gameObject;
				}
				return result;
			}
			return progressBarObject;
		}
	}

	public bool HasSpawnedEnemy
	{
		get
		{
			return _hasSpawnedEnemy;
		}
	}

	public EnemyManager EnemyManagerScript
	{
		get
		{
			if (_enemyManager == null)
			{
				_enemyManager = UnityEngine.Object.FindObjectOfType<EnemyManager>();
			}
			return _enemyManager;
		}
	}

	public void Awake()
	{
		// The bar is cached statically, so only the first spawner to wake performs the search.
		if (progressBarObject == null)
		{
			progressBarObject = UIManager.Instance.transform.Find("WorldProgressBar").gameObject;
		}
	}

	public Enemy GetSpawnedEnemy()
	{
		if (_enemy != null)
		{
			return _enemy;
		}
		// The cached enemy is preferred. Otherwise the enemy object and its children are searched
		// on each call.
		if (_enemyObj != null)
		{
			return _enemyObj.GetComponentInChildren<Enemy>();
		}
		return null;
	}

	public void InstantiateEnemy()
	{
		_hasSpawnedEnemy = true;
	}

	public void SetupProgressBar()
	{
		if (ProgressBar != null)
		{
			ProgressBar.GetComponent<ProgressBar>().SnapAlpha(0f);
		}
	}

	public EnemyWaypoint[] GetWaypoints(Dictionary<string, EnemyWaypointSet> waypointDict)
	{
		// Returns a new array copied from the named set's list, or null when the ID is empty or
		// not in the dictionary.
		if (!string.IsNullOrEmpty(waypointSetID) && waypointDict.ContainsKey(waypointSetID))
		{
			EnemyWaypointSet enemyWaypointSet = waypointDict[waypointSetID];
			EnemyWaypoint[] waypoints = new EnemyWaypoint[enemyWaypointSet.waypoints.Count];
			for (int i = 0; i < waypoints.Length; i++)
			{
				waypoints[i] = enemyWaypointSet.waypoints[i];
			}
			return waypoints;
		}
		return null;
	}

	public Vector3 GetPosition()
	{
		return base.transform.position;
	}

	public Enemy.Type GetRandomType()
	{
		return validTypes[UnityEngine.Random.Range(0, validTypes.Length)];
	}

	public GameObject Spawn()
	{
		return SpawnDelay(0f);
	}

	public GameObject SpawnDelay(float delay)
	{
		// The cancel flag is cleared first so an earlier cancellation does not affect this spawn.
		_cancelSpawnRoutine = false;
		// With no valid types nothing spawns and null is returned.
		if (validTypes.Length != 0)
		{
			Enemy.Type randomType = GetRandomType();
			return SpawnType(randomType, delay);
		}
		return null;
	}

	public IEnumerator SpawnRoutine(GameObject enemy, float delay)
	{
		float delayTimer = 0f;
		bool showWarning = false;
		// The delay is counted in frame time. It ends early if the enemy is destroyed or the spawn
		// is cancelled, and a delay of 0 starts the enemy in the same frame.
		while (delayTimer < delay && enemy != null && !_cancelSpawnRoutine)
		{
			yield return null;
			delayTimer += Time.deltaTime;
		}
		if (enemy != null && !_cancelSpawnRoutine)
		{
			enemy.GetComponentInChildren<Enemy>().EnemyStart();
		}
		else if (enemy != null)
		{
			_enemyManager.DespawnEnemy(enemy.GetComponentInChildren<Enemy>());
			showWarning = true;
		}
		// Waits until the progress bar reports Hidden before finishing.
		while (ProgressBar != null && ProgressBar.GetComponentInParent<ProgressBar>().CurrentState != global::ProgressBar.ProgressState.Hidden)
		{
			yield return new WaitForEndOfFrame();
		}
		if (showWarning)
		{
			GameEventsManager.Instance.NotifyEvent(GameEvents.ENEMY_SPAWNED_IN_NEW_LEVEL_SECTION);
		}
		// The spawner removes itself once the routine ends, so each spawner is used once.
		Object.Destroy(base.gameObject);
	}

	public void CancelSpawnRoutine()
	{
		_cancelSpawnRoutine = true;
	}

	public bool EnemyIsForcefield()
	{
		for (int i = 0; i < validTypes.Length; i++)
		{
			// BossBasic counts as a forcefield type here along with the two forcefield types.
			if (validTypes[i] == Enemy.Type.Forcefield || validTypes[i] == Enemy.Type.ShockerAndForcefield || validTypes[i] == Enemy.Type.BossBasic)
			{
				return true;
			}
		}
		return false;
	}

	public bool EnemyIsTripwire()
	{
		for (int i = 0; i < validTypes.Length; i++)
		{
			if (validTypes[i] == Enemy.Type.Tripwire)
			{
				return true;
			}
		}
		return false;
	}

	public void OnDrawGizmos()
	{
		bool hasEnemy = false;
		Enemy enemy = GetComponentInChildren<Enemy>();
		if (enemy != null)
		{
			hasEnemy = true;
		}
		// The wave slots default to 0. Wave_A gives {1,0,0}, Wave_B {2,0,0}, EveryWave {0,1,2} and
		// None {0,0,0}. Each slot draws a sphere of 0.25, 0.5 or 0.75, so None still draws the
		// 0.25 sphere.
		int[] waves = new int[3];
		switch (spawnedByBossWeaponWave)
		{
		case BossWeaponWave.Wave_A:
			waves[0] = 1;
			break;
		case BossWeaponWave.Wave_B:
			waves[0] = 2;
			break;
		case BossWeaponWave.EveryWave:
			waves[0] = 0;
			waves[1] = 1;
			waves[2] = 2;
			break;
		}
		// Gizmos are drawn only when no enemy sits under the spawner, or when that enemy is a
		// Jumper.
		if (!hasEnemy || (hasEnemy && enemy._enemyType == Enemy.Type.Jumper))
		{
			Gizmos.color = Color.green;
			for (int i = 0; i < waves.Length; i++)
			{
				DrawWaveGizmos(waves[i]);
			}
		}
	}

	public void DrawWaveGizmos(int wave)
	{
		switch (wave)
		{
		case 0:
			Gizmos.DrawWireSphere(transform.position, 0.25f);
			break;
		case 1:
			Gizmos.DrawWireSphere(transform.position, 0.5f);
			break;
		case 2:
			Gizmos.DrawWireSphere(transform.position, 0.75f);
			break;
		}
	}

	public void OnValidate()
	{
	}
}
