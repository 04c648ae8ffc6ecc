/*
 * Serializable entry pairing a base player card with a weapon-count threshold, so it can be edited
 * inside other serialized data.
 */
using System;

using UnityEngine;



[Serializable]

public class BossVulnerableCard

{

	public PlayerCardData baseCardData;


	[Tooltip("If player has x or more of this weapon in their hand, spawn as ammo instead of as a weapon card.")]

	public int maxPlayerWeaponCountBeforeSpawnAsAmmo;
}
