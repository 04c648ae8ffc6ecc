/*
 * Boss fight state and references: the current and last State, a shared timer and per-state
 * timers, and voice and effect audio names. It also tracks timings for the repeated waiting line,
 * crystal-phase progress flags, platform flash constants and movement tracking values.
 */
using System.Collections.Generic;

using UnityEngine;



public partial class BossEncounter : MonoBehaviour

{

	/// <summary>
	/// The values are explicit, so each state keeps its number however the members are ordered.
	/// None holds 0, the enum default, so an unset state field reads as None.
	/// </summary>
	public enum State

	{

		None,

		Hidden = 100,

		Introduction = 200,

		Attacking = 300,

		Crystal = 400,

		Vulnerable = 500,

		Defeated = 600,

		Flying = 700,

		DeathPerformance = 800,

		DeathBlow = 900,

		Teleport = 1000

	}


	public BossEncounter.State _currentState;


	public BossEncounter.State _lastState;


	public float _stateTimer;


	/// <summary>
	/// Keyed by State, so each state can hold its own time beside the single _stateTimer.
	/// </summary>
	public Dictionary<BossEncounter.State, float> _stateTimers;


	public bool _isPlaying;


	public const string SFX_VO_ATTACK = "VO_GREEN_ATTACK";


	public const string SFX_VO_DIALOGUE = "VO_GREEN_DIALOGUE";


	public const string SFX_VO_HURT = "VO_GREEN_HURT";


	public const string SFX_VO_HURT_SPECIAL = "VO_GREEN_HURT_SPECIAL";


	public const string SFX_VO_DIE = "VO_GREEN_DIE";


	public const string SFX_VO_VULNERABLE = "VO_GREEN_VULNERABLE";


	public const string SFX_VO_LAUGH = "VO_GREEN_LAUGH";


	public const string SFX_VO_LAUGH_SHORT = "VO_GREEN_LAUGH_SHORT";


	public const string SFX_VO_HIDE_AND_SEEK = "VO_GREEN_HIDE_AND_SEEK";


	public const string SFX_VO_WHAT_ARE_YOU_WAITING_FOR = "VO_GREEN_WHAT_ARE_YOU_WAITING_FOR";


	public float[] _whatAreYouWaitingForTimes;


	public int _whatAreYouWaitingForIndex;


	public const string SFX_BOSS_CRYSTAL_START = "BOSS_CRYSTAL_START";


	public const string SFX_BOSS_CRYSTAL_COMPLETE = "BOSS_CRYSTAL_COMPLETE";


	public const string SFX_BOSS_FLY_START = "BOSS_FLY_START";


	public EnemyBoss _boss;


	public BossData _bossData;


	public HandofGodController handofGodController;


	public BossEvent[] _bossEvents;


	public BossDataContainer _bossDataContainer;


	public EnemyEncounter _enemyEncounter;


	public List<BreakableCrystal> _crystals;


	public EnemyWave _attackingEnemyWave;


	/// <summary>
	/// One flag per step of the crystal phase, so each step can be checked separately.
	/// </summary>
	public bool _crystalHasSpawnedEnemyWave;


	public bool _crystalHasSpawnedCrystals;


	public bool _crystalHasCrystalsToSpawn;


	public bool _crystalHasPlayedCrystalSpawnVFX;


	public bool _crystalHasAppliedShields;


	public bool _crystalBossHasBegunFlying;


	public float _crystalEnemySpawnDelay;


	public bool _playerHasConnectedToPortal;


	public bool _playedIntroTeleportFX;


	public const float PLATFORM_FLASH_TIME = 0.25f;


	public const int PLATFORM_FLASH_AMOUNT = 8;


	public float _platformFlashTimer;


	public Vector3 _movementVelocity;


	public Vector3 _lastPosition;
}
