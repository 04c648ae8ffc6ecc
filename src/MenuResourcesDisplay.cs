/*
 * Top-bar display of money, lore, gold medals, the main and optional objectives and a rank
 * display. RefreshInfo sets all of the text and, once the map screen is ready, updates its
 * location data; it runs on Initialize, on data load and whenever the panel is shown. Each frame
 * after the menu finishes loading, the money number moves toward the inventory's money a tenth of
 * the gap at a time. The main objective is picked from a dialogue variable and inventory state
 * unless an override string is set.
 */
using eToile;
using TMPro;
using I2.Loc;
using System.Globalization;
using DialogueEditor;
using UnityEngine;
using UnityEngine.UI;

public class MenuResourcesDisplay : MonoBehaviour
{
    public GameObject panel;
    public TextMeshProUGUI textMoney;
    public TextMeshProUGUI textLore;
    public TextMeshProUGUI textMedals;

    public RectTransform anchor_REF;
    public RectTransform anchor_FULL;
    public RectTransform resourcesRect;

    public GameObject panelMainQuests;
    public AxKLocalizedText textMainQuests_Localized;
    public TextMeshProUGUI textMainQuests;
    public GameObject panelOptionalQuests;
    public TextMeshProUGUI textOptionalQuests;
    public MenuNeonRankDisplay rankDisplay;

    public Color optionalCompletionTextColor;

    public const string TEXT_MONEY = "$";
    public const string TEXT_GOLD_MEDALS = "Collect Gold Medals: ";
    public const string TEXT_LORE_MONEY = "";
    public const string TEXT_BULLET = "";

    public const string MikeyNeedsQuestHUBVar = "MIKEY_NEEDS_QUEST";

    public string overrideObjective;

    /// <summary>
    /// The amount currently shown, which trails PlayerInventory money and is stepped each frame by
    /// UpdateMoneyDisplay.
    /// </summary>
    public int moneyDisplayed;
    public float moneyUpdatePerSecond;

    public void Start()
    {
    }

    public void Initialize()
    {
        RefreshInfo();
    }

    public void Update()
    {
        if (MenuController.Instance.LoadComplete)
        {
            UpdateMoneyDisplay();
        }
    }

    public void SetVisible(bool visible)
    {
        if (visible)
        {
            RefreshInfo();
        }

        panel.SetActive(visible);
    }

    public void OnDataLoaded()
    {
        RefreshInfo();
    }

    public void SetOverrideObjective(string newObjectiveString)
    {
        overrideObjective = newObjectiveString;
        // Overriding or clearing the objective refreshes only the main objective line.
        RefreshMainObjective();
    }

    public void ClearOverrideObjective()
    {
        overrideObjective = null;
        RefreshMainObjective();
    }

    public void RefreshInfo()
    {
        RefreshResources();
        RefreshMainObjective();
        RefreshOptionalObjective();

        // The map update is skipped while the map screen is missing or not ready.
        if (MenuScreenManager.Instance._menuScreenMap != null && MenuScreenManager.Instance._menuScreenMap._isReady)
            MenuScreenManager.Instance._menuScreenMap.UpdateLocationData();
    }

    public void UpdateMoneyDisplay()
    {
        if (moneyDisplayed != PlayerInventory.Instance.money)
        {
            string format = "N0";
            NumberFormatInfo decimalFormatInfo = new NumberFormatInfo
            {
                NumberGroupSeparator = " ",
            };

            // diff is positive when the shown amount is above the real one. Gaps over 10 close by
            // a tenth per frame, e.g. showing 0 with 1000 owned gives diff -1000 and 100 next
            // frame; smaller gaps close at once.
            float diff = moneyDisplayed - PlayerInventory.Instance.money;
            if (Mathf.Abs(diff) > 10f)
            {
                moneyDisplayed -= Mathf.RoundToInt(diff / 10f);
            }
            else
            {
                moneyDisplayed -= Mathf.RoundToInt(diff);
            }


            // Groups thousands with spaces, e.g. 12 345, while RefreshResources uses the current
            // culture's separator.
            textMoney.text = TEXT_MONEY + moneyDisplayed.ToString(format, decimalFormatInfo);
        }
    }

    public void RefreshResources()
    {
        textMoney.text = TEXT_MONEY + PlayerInventory.Instance.money.ToString("N0");
        textLore.text = TEXT_LORE_MONEY + PlayerInventory.Instance.lore.ToString("N0");
        textMedals.text = TEXT_GOLD_MEDALS + PlayerInventory.Instance.ReturnTotalMedals().ToString("N0");
    }

    public void RefreshMainObjective()
    {
        string topQuestText = string.Empty;

        // Checked in order, and the first match wins: the dialogue variable, an available card
        // kill buff, ownership of the boss rush level, then the default text.
        if (DialogueLua.GetVariable(MikeyNeedsQuestHUBVar).AsBool)
            topQuestText = "SPEAK TO MIKEY";
        else if (PlayerInventory.Instance.cardKillBuffAvailable)
            topQuestText = "TURBO LINK NEXT MISSION";
        else if (sampleBossRush())
            topQuestText = "BOMBARD BOSS RUSH";
        else
            topQuestText = "REPLAY MISSIONS";

        // A non-empty override replaces whichever objective was picked.
        if (overrideObjective != null && overrideObjective != string.Empty)
            topQuestText = overrideObjective;

        textMainQuests_Localized.SetOverrideText(topQuestText);
    }

    static bool sampleBossRush()
    {
        // Finds the level with this path and returns its ownership; false when no level in the
        // list matches.
        foreach (LevelData lvl in LevelsMasterList.Instance.levelInfo)
        {
            if (lvl.levelPath == "com.eToile.BossRush.Level")
            {
                return OwnershipData.ContextLevel(lvl.levelPath).EvaluateBool().value;
            }
        }

        return false;
    }

    public void RefreshOptionalObjective()
    {
        string optionalQuestText = string.Empty;

        textOptionalQuests.text = TEXT_BULLET + " " + optionalQuestText;
    }
}
