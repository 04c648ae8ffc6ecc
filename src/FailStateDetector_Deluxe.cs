using System.Collections.Generic;
using UnityEngine;

public class FailStateDetector_Deluxe : MonoBehaviour
{
    public bool DEBUG = false;

    public enum FailStateType
    {
        NotEnoughCards,
        DestroyedPath
    }
    public FailStateType failState = FailStateType.NotEnoughCards;

    public enum CardTypes
    {
        Any = 0,
        Elevate = 1,
        Purify = 2,
        Godspeed = 3,
        Invalid = 99
    }
    public CardTypes[] neededCards;

    // This is in order to determine if the player has enough resources to complete a level
    public CardPickupSpawner[] availableResources_Cards;
    public EnemySpawner[] availableResources_Enemies;
    public CardPickupSpawner[] availableResources_Vendors;
    public CardPickupSpawner[] availableResources_Chests;

    // This is in order to determine if the player has destroyed a required resource
    public ObjectSpawner[] dontDestroy;
    public Breakable[] dontDestroy_Breakable;
    public EnemySpawner[] dontKill;
    // This is in order to determine that no extra fail states are procced
    public EnemySpawner[] dontTriggerIfEnemiesDead;
    public Breakable[] dontTriggerIfDestroyed;

    public List<Enemy> m_enemiesToKill;
    
    public Collider[] dontTriggerIfPlayerInRegion;
    public Collider[] onlyTriggerIfPlayerInRegion;

    public List<CardPickup> m_cardPickUps;

    public bool[] m_foundNeededCards;
    public bool[] m_processedEnemy;

    public bool m_wereThereEnemiesToKill = false;
    public bool m_hasBeenGrounded = false;

    public float m_triggerDelayTimer = 0f;

    public FailStateDetector_Deluxe linkedFailStateDetector;

    public bool m_dontTrigger = false;
    public bool m_triggered = false;

    public bool m_setUpVendorActions = false;

    public bool m_setUpEnemies = false;

    public float m_preTriggerTimer = 0f;
}
