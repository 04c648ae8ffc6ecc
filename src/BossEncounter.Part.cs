/*
 * The rest of BossEncounter: its phases (a phase starts the boss; the encounter advances one phase
 * at half health), the cards the boss drops when vulnerable, the end of the fight, and the state
 * machine that runs the fight from the boss data: hidden, introduction, then rounds of attacking,
 * a crystal wave (the boss shielded while its enemies and crystals stand) and a vulnerable spell
 * (shield down, cards on the platform) until the boss is low enough for the death blow, then defeat.
 * An attack wave that names a waypoint set of the level's encounter first teleports the boss there.
 * From the introduction on, the scene's BossUI shows the boss: name, reward crystals, health bar.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BossEncounter
{
    public int currentPhase = -1;

    /// <summary>The state whose entry was handled last; a different current state is entered on the next update.</summary>
    public State _enteredState = State.None;
    public int _vulnerableStartHealth;
    public BossUI _bossUI;

    /// <summary>The base cards of the vulnerable card set, empty slots left out.</summary>
    public PlayerCardData[] Cards
    {
        get
        {
            var cards = new List<PlayerCardData>();
            var set = _bossData != null ? _bossData.vulnerableCardsToSpawn : null;
            if (set != null)
            {
                foreach (var slot in new[] { set.cardSlotA, set.cardSlotB, set.cardSlotC, set.cardSlotD })
                {
                    if (slot != null && slot.baseCardData != null)
                    {
                        cards.Add(slot.baseCardData);
                    }
                }
            }
            return cards.ToArray();
        }
    }

    /// <summary>Starts the first phase: the boss appears attacking, with the data's health.</summary>
    public EnemyBoss AddPhase()
    {
        currentPhase = 0;
        _currentState = State.Attacking;
        if (_boss != null && _bossData != null && _bossData.bossMaxHealth > 0)
        {
            _boss.SetNewHealth(_bossData.bossMaxHealth, _bossData.bossMaxHealth);
        }
        return _boss;
    }

    public void AdvancePhase()
    {
        currentPhase++;
        _lastState = _currentState;
        _currentState = State.Crystal;
        _stateTimer = 0f;
    }

    public void OnEnemyAllWavesCleared()
    {
        _lastState = _currentState;
        _currentState = State.Defeated;
    }

    /// <summary>The fight begins hidden, the boss handed this encounter and the data's health.</summary>
    public void Start()
    {
        _stateTimers = new Dictionary<State, float>();
        _bossDataContainer = new BossDataContainer { _data = _bossData };
        if (_boss != null)
        {
            _boss.manager = this;
            if (_bossData.bossMaxHealth > 0)
            {
                _boss.SetNewHealth(_bossData.bossMaxHealth, _bossData.bossMaxHealth);
            }
        }
        _isPlaying = true;
        SetState(State.Hidden);
    }

    public void SetState(State state)
    {
        _lastState = _currentState;
        _currentState = state;
        _stateTimer = 0f;
    }

    public BossWaveData AttackWave => _bossData.attackWaves[_bossDataContainer.currentWaveIndex % _bossData.attackWaves.Length];
    public BossWaveData CrystalWave => _bossData.crystalWaves[Mathf.Min(_bossDataContainer.currentWaveIndex, _bossData.crystalWaves.Length - 1)];

    public void Update()
    {
        if (!_isPlaying)
        {
            return;
        }

        EnterIfChanged();
        _stateTimer += Time.deltaTime;
        _stateTimers[_currentState] = _stateTimer;

        // The boss UI's bar follows the boss's health.
        if (_bossUI != null && _boss != null && _boss.maxHealth > 0)
        {
            _bossUI.SetBarAmount((float)_boss.currentHealth / _boss.maxHealth);
        }

        // A boss killed in any state is defeated.
        if (_currentState != State.Defeated && (_boss == null || !_boss.GetIsAlive()))
        {
            SetState(State.Defeated);
        }

        switch (_currentState)
        {
            case State.Hidden:
                if (_stateTimer >= _bossData.initialHiddenTime) SetState(State.Introduction);
                break;

            case State.Introduction:
                if (_stateTimer >= _bossData.introductionTime) SetState(State.Attacking);
                break;

            case State.Attacking:
                if (_stateTimer >= _bossData.attackTime) SetState(State.Crystal);
                break;

            case State.Crystal:
                UpdateCrystal();
                break;

            case State.Vulnerable:
                UpdateVulnerable();
                break;

            case State.Defeated:
                if (_stateTimer >= _bossData.defeatedWinDelay)
                {
                    _bossDataContainer.hasWonLevel = true;
                    _isPlaying = false;
                    Scene.Instance.LoadLevelSelect(); // the level's win, as its end trigger runs it
                }
                break;

            case State.Teleport:
                // The boss appears at the waypoint its teleport marked, and carries on.
                _boss.transform.position = _boss._nextWaypointPosition;
                SetState(_lastState);
                break;
        }
        EnterIfChanged();
    }

    /// <summary>A state set since the last entry (here, by an entry, or by AddPhase/AdvancePhase) is entered now.</summary>
    public void EnterIfChanged()
    {
        while (_currentState != _enteredState)
        {
            _enteredState = _currentState;
            _stateTimer = 0f;
            EnterState(_currentState);
        }
    }

    public void EnterState(State state)
    {
        switch (state)
        {
            case State.Hidden:
                _boss.gameObject.SetActive(false);
                break;

            case State.Introduction:
                _boss.gameObject.SetActive(true);
                _boss.EnemyStart(); // it appears at a waypoint of its node network, on its platform, its crystal field on
                _playedIntroTeleportFX = true;
                Enemy._lastBossEnemySpawned = _boss;
                _bossUI = FindObjectOfType<BossUI>();
                if (_bossUI != null)
                {
                    _bossUI.SetEnemy(_boss);
                    _bossUI.isActive = true;
                    _bossUI.SetCrystalUICount(_boss.awardOnBossDead);
                }
                AudioManager.PlayAudio(SFX_VO_DIALOGUE, false);
                break;

            case State.Attacking:
                // A wave that names a waypoint set moves the boss there first: it teleports, then attacks.
                EnemyWaypointSet waypoints = _lastState == State.Teleport ? null : WaveWaypoints(AttackWave);
                if (waypoints != null)
                {
                    _boss.SetNodeNetwork(waypoints.waypoints.ToArray());
                    SetState(State.Teleport);
                    break;
                }
                ApplyShield(false);
                _boss.SetState(Enemy.State.Alerted);
                TriggerEvent(AttackWave.triggerEvent_OnWaveStart);
                AudioManager.PlayAudio(SFX_VO_ATTACK, false);
                break;

            case State.Crystal:
                _crystalHasSpawnedEnemyWave = false;
                _crystalHasSpawnedCrystals = false;
                _crystalHasAppliedShields = false;
                _crystalEnemySpawnDelay = _bossData._crystalEnemySpawnDelay;
                _attackingEnemyWave = null;
                AudioManager.PlayAudio(SFX_BOSS_CRYSTAL_START, false);
                break;

            case State.Vulnerable:
                ApplyShield(false);
                _vulnerableStartHealth = _boss.currentHealth;
                _bossDataContainer.currentStageDamage = 0;
                if (CrystalWave.spawnVulnerablePlatform) _boss.SetPlatform(true, true);
                _boss.SpawnCards(Cards);
                TriggerEvent(CrystalWave.triggerEvent_OnVulnerable);
                AudioManager.PlayAudio(SFX_VO_VULNERABLE, false);
                break;

            case State.DeathBlow:
                _boss.isInDeathBlowMode = true;
                _boss.dropsCard = _bossData.dropCardOnDeathBlow;
                _boss.DropCard();
                break;

            case State.Defeated:
                AudioManager.PlayAudio(SFX_VO_DIE, false);
                break;

            case State.Teleport:
                _boss.FlyToRandomWaypoint();
                break;
        }
    }

    /// <summary>
    /// The boss is shielded (and can't be hurt) while the crystal wave stands: its enemies spawn
    /// after the spawn delay, and once they and the crystals are gone, or the state's time is up,
    /// the boss turns vulnerable, or attacks again when the wave skips that.
    /// </summary>
    public void UpdateCrystal()
    {
        if (!_crystalHasAppliedShields)
        {
            ApplyShield(true);
            _crystalHasAppliedShields = true;
        }

        if (!_crystalHasSpawnedEnemyWave && _stateTimer >= _crystalEnemySpawnDelay)
        {
            _attackingEnemyWave = _enemyEncounter.SpawnWave(CrystalWave.waveID);
            _crystalHasSpawnedEnemyWave = true;
        }

        bool crystalsStand = false;
        foreach (var crystal in _crystals)
        {
            crystalsStand |= crystal != null && crystal.GetIsAlive();
        }
        bool waveCleared = _crystalHasSpawnedEnemyWave && (_attackingEnemyWave == null || !_attackingEnemyWave.GetHasActiveEnemies()) && !crystalsStand;
        bool timeUp = _bossData._crystalStateMaxTime > 0f && _stateTimer >= _bossData._crystalStateMaxTime;
        if (!waveCleared && !timeUp)
        {
            return;
        }

        AudioManager.PlayAudio(SFX_BOSS_CRYSTAL_COMPLETE, false);
        if (CrystalWave.skipVulnerableState)
        {
            ApplyShield(!CrystalWave.disableShieldOnWaveComplete);
            NextWave();
        }
        else
        {
            SetState(State.Vulnerable);
        }
    }

    /// <summary>
    /// The player's damage this spell is counted; at the spell's most damage or time the boss
    /// either is low enough for the death blow or begins the next wave.
    /// </summary>
    public void UpdateVulnerable()
    {
        BossWaveData wave = CrystalWave;
        _bossDataContainer.currentStageDamage = _vulnerableStartHealth - _boss.currentHealth;
        int maxDamage = wave.vulnerableStateMaxDamage_Override > 0 ? wave.vulnerableStateMaxDamage_Override : _bossData.vulnerableStateMaxDamage;
        float maxTime = wave.vulnerableStateMaxTime_Override > 0f ? wave.vulnerableStateMaxTime_Override : _bossData.vulnerableStateMaxTime;
        if (_bossDataContainer.currentStageDamage < maxDamage && _stateTimer < maxTime)
        {
            return;
        }

        _bossDataContainer.currentDamage += _bossDataContainer.currentStageDamage;
        _boss.ClearSpawnedCards();
        if (_boss.currentHealth <= _bossData.deathBlowHP)
        {
            SetState(State.DeathBlow);
        }
        else
        {
            NextWave();
        }
    }

    /// <summary>The waypoint set of the level's encounter that the wave moves the boss to (moveToWaypointID), or null.</summary>
    public EnemyWaypointSet WaveWaypoints(BossWaveData wave)
    {
        EnemyWaypointSet set = null;
        return !string.IsNullOrEmpty(wave.moveToWaypointID) && _enemyEncounter.WaypointDict.TryGetValue(wave.moveToWaypointID, out set) ? set : null;
    }

    public void NextWave()
    {
        _bossDataContainer.currentWaveIndex++;
        _bossDataContainer.actualWave++;
        SetState(State.Attacking);
    }

    public void ApplyShield(bool on)
    {
        _boss.SetShield(on);
        _boss.isInvincible = on;
    }

    /// <summary>Triggers every boss event of that ID (an empty ID triggers none).</summary>
    public void TriggerEvent(string eventID)
    {
        if (string.IsNullOrEmpty(eventID))
        {
            return;
        }
        foreach (var bossEvent in _bossEvents)
        {
            if (bossEvent != null && bossEvent.EventID == eventID)
            {
                bossEvent.Trigger();
            }
        }
    }
}
