/*
 * Serializable record of achievement progress: one flag per one-off feat, bool arrays for
 * per-boss, quest, memory and relationship milestones, and a vending machine use count.
 */
using System;

[Serializable]
public class AchievementData
{
	public bool fistsCard = false;

	public bool offMapStomp = false;

	public bool tripwireKill = false;

	public bool deathByNoAmmo = false;

	public bool multiEnemyStomp = false;

	public bool earlyGreenKillClockTower = false;

	public bool earlyGreenKillTemple = false;

	public bool bonusEndingConversation = false;

	public bool bookOfLifeMimicDeath = false;

	public bool mimicDeath = false;

	public bool firstGift = false;

	public bool parry = false;

	public bool gotcoin = false;

	public bool greenBookOfLife = false;

	public bool greenBookOfDeath = false;

	public bool idiotIsland = false;

	public bool beatGame = false;

	/// <summary>
	/// These arrays have no initializer here, so their length comes from whatever assigns or
	/// deserializes them.
	/// </summary>
	public bool[] bossKills;

	public bool[] quests;

	public bool[] firstMemory;

	public bool[] maxRelationship;

	public int vendingMachineUses = 0;

	/// <summary>
	/// Defaults to 50 uses, while the count above starts at 0.
	/// </summary>
	public int _vendingMachineUseRequirement = 50;
}
