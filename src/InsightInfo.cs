/*
 * Shows a level's insight xp bar and two switches, one for insight games and one for the personal
 * ghost. SetLevel loads the stored level data into the bar, the labels and the toggles. The toggle
 * handlers write back to that LevelData and save the game, but only while the panel is active.
 * Update makes the panel active once the bar reports a level above 0. While it is inactive, it
 * dims the labels, shows the lock objects and makes the insight toggle non-interactive.
 */
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InsightInfo : MonoBehaviour
{
    public LevelData m_currentLevel;

    public InsightXpBar insightXpBar;
    
    public Toggle insightToggle;
    public Toggle personalGhostToggle;
    public GameObject locked;

    public TextMeshProUGUI insightText;
    public TorvaBexLocalizedText insightText_Localized;
    public TextMeshProUGUI ghostText;
    public TorvaBexLocalizedText ghostText_Localized;

    public GameObject medalTimesLock;
    public GameObject collectibleLock;

    public bool m_active;
    public LevelData levelData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ToggleInsight(bool v)
    {
        // Changes are ignored while locked.
        if (m_active)
        {
            levelData.insightEnabled = v;
            // The overlay is told about the new status before the save.
            ExpeditionsOverlay.Instance.UpdateExpeditionStatus(levelData);

            GameDataManager.SaveGame();


            if (v)
                insightText_Localized.SetKey("ui.insight_games_enable");
            else
                insightText_Localized.SetKey("ui.insight_games_disable");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TogglePersonalGhost(bool v)
    {
        if (m_active)
        {
            levelData.personalGhostEnabled = v;

            GameDataManager.SaveGame();

            if (v)
                ghostText_Localized.SetKey("ui.personal_ghost_enable");
            else
                ghostText_Localized.SetKey("ui.personal_ghost_disable");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevel(LevelData levelData_Input)
    {
        levelData = levelData_Input;

        // Starts the bar from the stored xp with level thresholds and a target of 0.
        insightXpBar.Init(levelData.insightXp, InsightXpBar.InsightXpBarType.Level, 0);

        insightText_Localized.SetKey(levelData.insightEnabled ? "ui.insight_games_enable" : "ui.insight_games_disable");
        ghostText_Localized.SetKey(levelData.personalGhostEnabled ? "ui.personal_ghost_enable" : "ui.personal_ghost_disable");

        insightToggle.isOn = levelData.insightEnabled;
        personalGhostToggle.isOn = levelData.personalGhostEnabled;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Does work only on the frame the locked state changes.
        if (m_active != (insightXpBar.GetLevel() > 0))
        {
            m_active = insightXpBar.GetLevel() > 0;
            insightToggle.interactable = m_active;
            // While locked, both labels show the disabled text whatever is stored.
            insightText_Localized.SetKey(m_active && levelData.insightEnabled ? "ui.insight_games_enable" : "ui.insight_games_disable");
            ghostText_Localized.SetKey(m_active && levelData.personalGhostEnabled ? "ui.personal_ghost_enable" : "ui.personal_ghost_disable");
            // Color.white times 0.329 scales all four channels, so alpha drops as well.
            insightText.color = m_active ? (Color.white) : (Color.white * 0.329f);
            ghostText.color = m_active ? (Color.white) : (Color.white * 0.329f);
            locked.SetActive(!m_active);
            medalTimesLock.SetActive(!m_active);
            collectibleLock.SetActive(!m_active);
        }
    }
}
