/*
 * Tells the platform outside the game which ending's credits the player reached.
 */
using UnityEngine;

public static class ExternalNotifications
{
    public static void NotifyEndingCreditsFirstNarrative() => Debug.Log("ExternalNotifications :: ending credits, first narrative");

    // The second narrative is the true ending.
    public static void NotifyEndingCreditsSecondNarrative() => Steam_AchievementController.ProgressTrueEnding();
}
