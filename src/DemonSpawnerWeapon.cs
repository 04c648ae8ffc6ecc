using System.Collections.Generic;

using System.Runtime.CompilerServices;

using UnityEngine;



public class DemonSpawnerWeapon : EnemyWeapon

{

	public EnemySpawner enemySpawner;


	public Enemy.Type enemyType;


	public float enemySpawnDelay;


	public int maxEnemiesAtOnce;


	public List<GameObject> _spawnedEnemyList;


	public Vector3 _enemySpawnerStartLocation;


	public EnemyWave _currentWave;


	public int _currentWaveSpawnIndex;


	[MethodImpl(MethodImplOptions.NoInlining)]
	public DemonSpawnerWeapon()
	{
	}

	// The spawner is a template: each demon comes from a copy of it placed where it first stood.
	public override void WeaponStart()
	{
		_enemySpawnerStartLocation = enemySpawner.transform.position;
	}

	public override void StartAttack()
	{
		base.StartAttack();
		_currentWaveSpawnIndex = 0;
		StartCoroutine(SpawnRoutine());
	}

	// While attacking, every spawn delay one demon of the weapon's type spawns into the current wave,
	// as long as fewer than the most at once are alive.
	public System.Collections.IEnumerator SpawnRoutine()
	{
		while (_isAttacking)
		{
			_spawnedEnemyList.RemoveAll(e => e == null || !e.activeInHierarchy);
			if (_spawnedEnemyList.Count < maxEnemiesAtOnce)
			{
				EnemySpawner spawner = Instantiate(enemySpawner, _enemySpawnerStartLocation, enemySpawner.transform.rotation);
				spawner.validTypes = new[] { enemyType };
				spawner._wave = _currentWave;
				GameObject demon = spawner.Spawn();
				if (demon != null)
				{
					_spawnedEnemyList.Add(demon);
					_currentWaveSpawnIndex++;
				}
			}
			yield return new WaitForSeconds(enemySpawnDelay);
		}
	}
}
