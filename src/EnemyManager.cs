/*
 * Maps each Enemy.Type to the prefab assigned in the inspector. The lookup table is built once by
 * Setup, and GetEnemy also calls Setup, so lookups work even if they come before Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyManager : MonoBehaviour
{
	public GameObject rollerBall;

	public GameObject jock;

	public GameObject angel;

	public GameObject frog;

	public GameObject guardian;

	public GameObject barnacle;

	public GameObject balloon;

	public GameObject ringer;

	public GameObject boxer;

	public GameObject bossBasic;

	public GameObject mimic;

	public GameObject shocker;

	public GameObject tripwire;

	public GameObject forcefield;

	public GameObject shockerAndForcefield;

	public GameObject demonBall;

	public GameObject ufo;

	public Dictionary<Enemy.Type, GameObject> _enemyDict;

	public bool _setup;

	public void Awake()
	{
		Setup();
	}

	public void Setup()
	{
		// The _setup flag makes repeated calls from Awake and GetEnemy build the dictionary only
		// once.
		if (!_setup)
		{
			_setup = true;
			_enemyDict = new Dictionary<Enemy.Type, GameObject>
			{
				{
					Enemy.Type.RollerBall,
					rollerBall
				},
				{
					Enemy.Type.Jock,
					jock
				},
				{
					Enemy.Type.Angel,
					angel
				},
				{
					Enemy.Type.Frog,
					frog
				},
				{
					Enemy.Type.Guardian,
					guardian
				},
				{
					Enemy.Type.Barnacle,
					barnacle
				},
				{
					Enemy.Type.Balloon,
					balloon
				},
				{
					Enemy.Type.Ringer,
					ringer
				},
				{
					Enemy.Type.Boxer,
					boxer
				},
				{
					Enemy.Type.BossBasic,
					bossBasic
				},
				{
					Enemy.Type.Mimic,
					mimic
				},
				{
					Enemy.Type.Shocker,
					shocker
				},
				{
					Enemy.Type.Tripwire,
					tripwire
				},
				{
					Enemy.Type.Forcefield,
					forcefield
				},
				{
					Enemy.Type.ShockerAndForcefield,
					shockerAndForcefield
				},
				{
					Enemy.Type.DemonBall,
					demonBall
				},
				{
					Enemy.Type.UFO,
					ufo
				}
			};
		}
	}

	public GameObject GetEnemy(Enemy.Type type)
	{
		Setup();
		GameObject value = null;
		_enemyDict.TryGetValue(type, out value);
		// A null result covers both a type with no entry and an entry whose prefab field was left
		// unassigned; either way it logs an error and returns null.
		if (value != null)
		{
			return value;
		}
		Debug.LogError("Type \"" + type.ToString() + "\" does not exist in the Enemy Dictionary");
		return null;
	}
}
