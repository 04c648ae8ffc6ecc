/*
 * Serializable optional settings: a seed for level rush order, on-screen counters, toggles for
 * card pickup and dialogue behaviour, and a charge count.
 */
using System;

[Serializable]
public class PowerUserPrefs {
    public int seedForLevelRushLevelOrder_NegativeValuesMeansRandomizeSeed;

    public bool fpsCounter;
    public bool totalTimeCounter;

    public bool dontSwitchCardsOnPickup;
    public bool autoFastForwardDialogue;

    public int PowerCharges;
}
