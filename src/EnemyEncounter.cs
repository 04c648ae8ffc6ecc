/*
 * Runs a stage's enemy encounter. Start registers it with the stage environment and builds the
 * waypoint-set lookup. With no boss spawner it runs waves in list order; otherwise it spawns the
 * boss and watches it. WaveRoutine runs SingleWaveRoutine once per wave and restarts itself until
 * the last wave, then spawns the extraction item. _waveIndex is the shared cursor:
 * SingleWaveRoutine reads -1 as nothing spawned yet, and SpawnWave moves it to the wave it spawns.
 */
using System.Collections;
using eTools;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyEncounter : MonoBehaviour
{
	public const string WAYPOINTSET_DEFAULT_ID = "DEFAULT";
	public List<EnemyWave> waves;

	/// <summary>
	/// Created lazily by WaypointDict, so reads through the property never see null.
	/// </summary>
	public Dictionary<string, EnemyWaypointSet> waypointDict;

	public Dictionary<string, EnemyWaypointSet> WaypointDict
	{
		get
		{
			if (waypointDict == null)
			{
				waypointDict = new Dictionary<string, EnemyWaypointSet>();
			}

			return waypointDict;
		}
	}

	public const float WAVE_SPAWN_DELAY = 2.25f;
	public const float EXTRACTION_SPAWN_DELAY = 0.45f;

	public void Start() {
		StageEnvironment.instance._enemyEncounter = this;
		Setup();
		if (_boss == null) StartCoroutine(WaveRoutine());
		else { _boss.Spawn(); StartCoroutine(BossRoutine()); }
	}

	public void Setup() {

		InkEditor.loader.ReloadJSON();

		foreach (var wave in waves)
		{

			for (int j = 0; j < wave.enemies.Length; ++j)
			{

				if (wave.enemies[j].enemy == null)
				{
					continue;
				}

				if (wave.enemies[j].enemy.prefabReference == null)
				{
					continue;
				}

				if (wave.enemies[j].enemyAppearance == EnemySpawner.Appearance.CHARACTER)
				{

					if (wave.enemies[j].humanName == null)
					{
						continue;
					}

					if (wave.enemies[j].humanBodyKey == null)
					{
						continue;
					}
				}
			}
		}

		//Construct the waypoint set dictionary
		EnemyWaypointSet[] waypointSets = GetComponentsInChildren<EnemyWaypointSet>(true);

		// The default entry starts as null and takes the first set found. Setup must run once per
		// instance, because Dictionary.Add throws on a key that already exists.
		WaypointDict.Add(WAYPOINTSET_DEFAULT_ID, null);

		for (var i = 0; i < waypointSets.Length; ++i)
		{
			EnemyWaypointSet waypointSet = waypointSets[i];
			// A set whose ID is already present, including one with the ID DEFAULT, is marked
			// inactive and left out. For sets found as A, B, A: A becomes the default and stays
			// active. B is added but marked inactive. The second A is skipped and marked inactive.
			if (WaypointDict.ContainsKey(waypointSet.waypointSetID))
			{
				waypointSet.waypointSetInactive = true;

				continue;
			}

			WaypointDict.Add(waypointSet.waypointSetID, waypointSet);
			if (WaypointDict[WAYPOINTSET_DEFAULT_ID] == null)
			{
				WaypointDict[WAYPOINTSET_DEFAULT_ID] = waypointSet;
			}
			else
			{
				waypointSet.waypointSetInactive = true;
			}
		}
	}

	/// <summary>
	/// At zero or below, gates from GateNexus show 0 and only the post text. Otherwise each exit
	/// gate shows the count, with the count and an ENEMIES LEFT caption added after the post text.
	/// </summary>
	public void UpdateEnemyCounters(int count, string gatePostText = "")
	{
		if (count <= 0)
		{
			StageManager manager = (StageManager)StageManager.instance;
			foreach (Gate gate in manager.GateNexus.gates)
			{
				gate.DisplayRemainingEnemies(0);
				gate.SetGateText(gatePostText);
			}

			return;
		}

		foreach (StageManager.GateWithZoneExitIndex gateWithZoneExit in StageManager.instance.exitGates)
		{
			Gate gate = gateWithZoneExit.gate;
			gate.DisplayRemainingEnemies(count);
			gate.SetGateText(gatePostText + count.ToString().TrimAfter(2) + "\nENEMIES\nLEFT");
		}
	}

	public EnemyWave GetEnemyWave(string waveID)
	{
		return Struct.Get(waves, Struct.OfID(waveID));
	}

	/// <summary>
	/// Looks up the wave by ID with a linear search and hands its index to the int overload. It
	/// returns null if no wave matches.
	/// </summary>
	public EnemyWave SpawnWave(string waveID, float delay = 0f)
	{
		int waveIndex = 0;
		foreach (EnemyWave wav in waves)
		{
			if (waveID == wav.ID)
			{
				return SpawnWave(waveIndex);
			}

			waveIndex++;
		}

		return null;
	}

	public EnemyWave SpawnWave(int waveIndex)
	{
		// Reading from the list throws if the index is out of range. _waveIndex is set before
		// spawning, so later code sees this wave as current.
		EnemyWave wav = waves[waveIndex];
		_waveIndex = waveIndex;

		for (int enemyIndex = 0; enemyIndex < wav.enemies.Length; ++enemyIndex)
		{
			EnemySpawner enemySpawner = wav.enemies[enemyIndex];

			Enemy obj = enemySpawner.Spawn()?.GetComponentInChildren<Enemy>();
			if (obj == null)
			{
				// A spawner that returns nothing, or an object with no Enemy in its children,
				// stops the wave with an exception. Enemies already spawned before it stay
				// counted.
				throw new System.Exception("Spawn failed!");
			}

			_enemiesRemaining++;
		}

		return wav;
	}

	public EnemyWave DespawnWave(string waveID, float delay = 0f)
	{
		EnemyWave wav = Struct.Get(waves, Struct.OfID(waveID));

		for (var enemyIndex = 0; enemyIndex < wav.enemies.Length; ++enemyIndex)
		{
			EnemySpawner enemySpawner = wav.enemies[enemyIndex];
			enemySpawner.DisableSpawnedOBJ();
		}

		EnemyWave thisWave = wav;
		thisWave.isSpawned = false;
		thisWave.isCleared = true;
		return thisWave;
	}

	/// <summary>
	/// Works on the stage manager's encounter, not necessarily this instance, and only on waves
	/// marked as spawned.
	/// </summary>
	public void DestroyActiveEnemies(bool dropCards)
	{
		//Cleanup
		for (int waveIndex2 = 0; waveIndex2 < StageManager.instance.encounter.waves.Count; waveIndex2++)
		{
			EnemyWave wav2 = StageManager.instance.encounter.waves[waveIndex2];
			if (!wav2.isSpawned)
			{
				continue;
			}

			// Iterates a shallow copy, so the loop runs over the spawners that were present at the
			// start even if DestroyRespawn changes the wave's array.
			var enemiesCopy = (EnemySpawner[])wav2.enemies.Clone();
			foreach (EnemySpawner enemySpawner2 in enemiesCopy)
			{
				enemySpawner2.DestroyRespawn(dropCards);
			}
		}

		//Cleanup party
		var partyMembers = StageManager.instance.encounter.GetComponentsInChildren<CallerBall>();

		// The rescued list is cleared, then every CallerBall under the encounter plays its death
		// effect and is destroyed.
		StageManager.instance.currentStageAct.rescuedPartyMembers.Clear();
		for (int i = 0; i < partyMembers.Length; i++)
		{
			CallerBall member = partyMembers[i];
			member.DieFX();

			Destroy(member.gameObject);
		}
	}

	public IEnumerator SingleWaveRoutine()
	{
		//COMMENCE WAVING, OF WAVES (teehee)
		yield return null;

		//Determine what wave type you're on. Is this the first wave?
		bool isInitialSpawn = _waveIndex == -1;

		//Early on wave quotebox
		IEnumerator earlyOnRoutine()
		{
			// Captures isInitialSpawn before the spawn below changes _waveIndex. The quote box
			// shows at 3 seconds, after the spawn at 2.25 seconds.
			yield return UtilityCoroutines.WaitThenExecute(3f, () =>
			{
				if (isInitialSpawn)
				{
					TextQuoteBox.ShowDefault("Encounter commencing...");
				}
				else
				{
					TextQuoteBox.ShowDefault("Incoming bio-signs detected...");
				}
			});
		}

		StartCoroutine(earlyOnRoutine());

		//Spawn it
		yield return UtilityCoroutines.WaitThenExecute(2.25f, () =>
		{
			SpawnWave(_waveIndex + 1);
		});

		// By this point SpawnWave has moved _waveIndex forward, so this waits on the wave that was
		// just spawned.
		yield return WaveClearRoutine(waves[_waveIndex]);
	}

	public IEnumerator WaveRoutine()
	{
		//Spawn the wave!
		yield return StartCoroutine(SingleWaveRoutine());

		// With three waves, clearing waves 0 and 1 announces the next wave's name. Clearing wave 2
		// announces that extraction is unlocked.
		if (_waveIndex == waves.Count - 1)
		{
			WaveClearedUI.instance.DisplayDefeattypeMessage("All waves cleared!\n<color=#aaaaaa>Extraction unlocked.");
		}
		else
		{
			WaveClearedUI.instance.DisplayDefeattypeMessage("Wave cleared!\n<color=#aaaaaa>Incoming "+ waves[_waveIndex + 1].name.ToUpper() +" encounter..");
		}

		// Realtime wait, so slowed or stopped time doesn't stretch the pause.
		yield return new WaitForSecondsRealtime(3.5f);

		if (_waveIndex == waves.Count - 1)
		{
			NetworkManagerCards.instance.SpawnExtractionItem();
		}
		else
		{
		 	// Starts a fresh coroutine instead of looping. Each run spawns the wave after
		 	// _waveIndex.
		 	StartCoroutine(WaveRoutine());
		}
	}

	public EnemySpawner _boss;
	public bool _hasExtractionItem;

	public IEnumerator BossStatusCheck(EnemyBoss boss)
	{
		// Waits while combat time is off. A null stage manager also ends the wait.
		while (StageManager.instance != null && !StageManager.instance.inCombatTime)
		{
			yield return null;
		}

		// In phase 0, health below half advances the phase. For example, with max 1000, health 499
		// advances and 500 does not.
		if (boss.BossEncounter.currentPhase == 0 && boss.currentHealth < boss.maxHealth * 0.5f)
		{
			boss.BossEncounter.AdvancePhase();
		}

		yield return null;

		// Starts a new copy of itself every frame after the check. This method has no exit of its
		// own.
		StartCoroutine(BossStatusCheck(boss));
	}

	public IEnumerator BossRoutine()
	{
		// Links the boss encounter back to this instance before AddPhase creates the boss.
		BossEncounter bossEncounter = _boss.GetSpawnedEnemy<BossEncounter>();
		bossEncounter._enemyEncounter = this;
		EnemyBoss boss = bossEncounter.AddPhase();
		StartCoroutine(BossStatusCheck(boss));

		while (!boss._isDead)
		{
			yield return null;
		}

		// After death, the boss wave is despawned by its unique ID and extraction is offered.
		DespawnWave(_boss.uniqueBossWaveID);

		NetworkManagerCards.instance.SpawnExtractionItem();
	}

	public IEnumerator BossDieRoutine()
	{
		yield return new WaitForSecondsRealtime(1f);

		UnlockCardUI.instance.ShowUnlockUIWithText("Extraction Available", false);
	}

	public void OnCollectExtractionItem()
	{
		ExtractionUI.instance.ToggleExtractInput(true);
	}

	public void OnValidate()
	{
		// Validate/correct wave indices
		for (var i = 0; i < waves.Count; ++i)
		{
			var wav = waves[i];
			// Runs in the editor to keep each wave's waveIndex and each spawner's index equal to
			// its list position.
			wav.waveIndex = i;
		}

		for (var waveIndex = 0; waveIndex < waves.Count; ++waveIndex)
		{
			for (var i = 0; i < waves[waveIndex].enemies.Length; ++i)
			{
				waves[waveIndex].enemies[i].index = i;
			}
		}
	}
}
