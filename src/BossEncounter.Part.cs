/*
 * The rest of BossEncounter: its phases (a phase starts the boss; the encounter advances one phase
 * at half health), the cards the boss drops when vulnerable, and the end of the fight.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BossEncounter
{
    public int currentPhase = -1;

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
}
