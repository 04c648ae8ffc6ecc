/*
 * Fills the global score screen. On becoming visible it shows a loading text in place of the rank,
 * registers LeaderboardPlayerStatsCallback with the leaderboards so the rank appears when it
 * arrives, computes the completion figures and wires vertical button navigation. LoadStats writes
 * the weighted completion percentages into the text fields and also keeps them, with the
 * completion ratio and the aggregate time, in static fields that other code can read without this
 * screen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenGlobalNeonScore : MenuScreen
{
    public Leaderboards _leaderboardsRef;

    public TextMeshProUGUI userName;
    public TextMeshProUGUI ranking;
    public TextMeshProUGUI loadingRankText;


    public TextMeshProUGUI gameCompletionPercentage;
    public TextMeshProUGUI levelsCompletionPercentage;
    public TextMeshProUGUI aggregateTimer;
    public TextMeshProUGUI aceMedalCount;
    public TextMeshProUGUI goldMedalCount;
    public TextMeshProUGUI silverMedalCount;
    public TextMeshProUGUI bronzeMedalCount;
    public TextMeshProUGUI crystalsCount;

    public MenuActorDisplay yellowActorDisplay;
    public TextMeshProUGUI yellowRelationshipLevel;
    public MenuActorDisplay redActorDisplay;
    public TextMeshProUGUI redRelationshipLevel;
    public MenuActorDisplay violetActorDisplay;
    public TextMeshProUGUI violetRelationshipLevel;
    public MenuActorDisplay razActorDisplay;
    public TextMeshProUGUI razRelationshipLevel;
    public MenuActorDisplay mikeyActorDisplay;
    public TextMeshProUGUI mikeyRelationshipLevel;
    public List<Button> _buttonsToSetupNav;

    public static float globalCompletionPercentage;
    public static float levelCompletionPercentage;
    public static float medalCompletionPercentage;

    public static int parsedAggregateTimeCentiseconds;

    #region Setup Data

    public static float globalCompletion_levels;
    public static float globalCompletion_medals;
    public static float globalCompletion_collectibles;
    #endregion

    public static string defaultUsername;

    #region Origin - OnSetVisible

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        // The loading text stays up until the callback swaps it for the rank.
        loadingRankText.gameObject.SetActive(true);
        ranking.gameObject.SetActive(false);
        _leaderboardsRef.SetLeaderboardStatsCallback(LeaderboardPlayerStatsCallback);

        LoadStats();
        SetupNavigation();
    }
    #endregion

    #region Origin - GetGlobalCompletionPercentage
    public static float GetGlobalCompletionPercentage()
    {
        // Enum.GetValues returns the values in sorted order, so the last one is the highest medal
        // threshold.
        System.Array values = System.Enum.GetValues(typeof(LevelEndMedalThresholds));

        float maxCompletion = 0;
        foreach (LevelData ld in DataManager.instance._levelData)
        {
            // Each unlocked level can earn the top medal value plus one share for every modifier
            // beyond the first; with 3 modifiers and a share of 0.5 it adds the top value plus
            // 1.0. Locked levels count in neither sum.
            if (ld.IsLevelUnlocked())
                maxCompletion += ((int)values.GetValue(values.Length - 1)) + (ld.GetPercentageForModifierCompletion() * (ld.GetModifiers().Length - 1));
        }

        float currentCompletion = 0;
        foreach (LevelData ld in DataManager.instance._levelData)
        {
            if (ld.IsLevelUnlocked())
                currentCompletion += (int)ld._bestMedal + (ld.GetPercentageForModifierCompletion() * ld.GetModifiersCleared());
        }

        // Clamp01 keeps the ratio between 0 and 1. With no unlocked level both sums stay 0.
        return Mathf.Clamp01(currentCompletion / maxCompletion);
    }
    #endregion

    #region Origin - LoadStats

    #region Origin - LoadStats : GamePosting
    public void LoadStats()
    {
        globalCompletionPercentage = GetGlobalCompletionPercentage();

        // 75% levels, 15% medals, 10% collectibles
        globalCompletion_levels = (float)GameProgress.GetNumberOfCompletedLevels() / (float)GameProgress.GetNumberOfTotalLevels() * 0.75f;
        globalCompletion_medals = (float)GameProgress.GetNumberOfMedals() / (float)GameProgress.GetNumberOfTotalMedals() * 0.15f;
        globalCompletion_collectibles = GameProgress.CollectibleCompletion() * 0.1f;

        levelCompletionPercentage = globalCompletion_levels;
        // Example: 30 of 40 levels gives 0.5625, 60 of 120 medals gives 0.075 and collectibles at
        // 0.5 give 0.05; the sum 0.6875 shows as 69%, and the levels field shows 56%.
        gameCompletionPercentage.text = Mathf.RoundToInt((globalCompletion_levels + globalCompletion_medals + globalCompletion_collectibles) * 100) + "%";
        levelsCompletionPercentage.text = Mathf.RoundToInt(globalCompletion_levels * 100) + "%";

        medalCompletionPercentage = globalCompletion_medals;

        // Scales the aggregate time by 100 and rounds, so 123.456 becomes 12346.
        parsedAggregateTimeCentiseconds = Mathf.RoundToInt(GameProgress.GetAggregateTime(true) * 100);
    }
    #endregion
    #endregion

    #region Origin - SetupNavigation
    public void SetupNavigation()
    {
        UINavigation.SetupNavigationVertical(_buttonsToSetupNav);
    }
    #endregion

    #region Origin - CalculateStats
    public static void CalculateStats()
    {
    }
    #endregion

    public void LeaderboardPlayerStatsCallback(bool success, int rankingValue)
    {
        loadingRankText.gameObject.SetActive(false);
        ranking.gameObject.SetActive(true);

        // On failure the rank label is still shown but keeps whatever text it had.
        if (success)
        {
            ranking.text = ShortNumberManager.GetShortNumberString(rankingValue);
        }
    }
}
