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
}
