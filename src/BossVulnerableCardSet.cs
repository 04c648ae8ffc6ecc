/*
 * Serializable set of exactly four named card slots, A to D.
 */
using System;



[Serializable]

public class BossVulnerableCardSet

{

	public BossVulnerableCard cardSlotA;


	public BossVulnerableCard cardSlotB;


	public BossVulnerableCard cardSlotC;


	public BossVulnerableCard cardSlotD;
}
