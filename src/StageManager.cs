/*
 * The stage being played: its encounter, the gates (all of them, and those that lead out of the
 * current zone), the current act with its rescued party members, whether combat time runs, and
 * the player's model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageManager : MonoBehaviour
{
    [Serializable]
    public class GateWithZoneExitIndex
    {
        public Gate gate;
        public int zoneExitIndex;
    }

    [Serializable]
    public class GateNexusData
    {
        public List<Gate> gates;
    }

    [Serializable]
    public class StageAct
    {
        public List<CallerBall> rescuedPartyMembers;
    }

    public static StageManager instance;

    public EnemyEncounter encounter;
    public GateNexusData GateNexus;
    public List<GateWithZoneExitIndex> exitGates;
    public StageAct currentStageAct;
    public GameObject playerModel;
    public bool inCombatTime;

    public void Awake()
    {
        instance = this;
    }
}
