/*
 * The story's missions by number: the current mission's number, each mission's data (its ID and
 * whether it starts with a boss fight), and whether the current one does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalMissionController : MonoBehaviour
{
    [Serializable]
    public class GlobalMission
    {
        public int id;
        public bool startsWithBossFight;
    }

    public static GlobalMissionController Instance;
    public static int CurrentMissionNumber = 1;
    public List<GlobalMission> _missions = new List<GlobalMission>();

    public void Awake()
    {
        Instance = this;
    }

    public GlobalMission GetMissionData(int missionNumber)
    {
        return _missions.Find(m => m.id == missionNumber) ?? new GlobalMission { id = missionNumber };
    }

    public static bool IsStartOfBossFight()
    {
        return Instance != null && Instance.GetMissionData(CurrentMissionNumber).startsWithBossFight;
    }
}
