/*
 * Plays the rank-up banner on the results screen. PlayRankUp shows the holder, fills in the header
 * and description text and sets the rank display from the start and end ranks. It then waits until
 * the rank display raises its change event or the player speeds up, plays the exit animation and
 * hides the holder. m_running stays true from the start of a run until OnHidden clears it, and
 * SpeedUp only acts while it is set.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class MenuScreenRankUpDisplay : MenuScreen
{
    public MenuNeonRankDisplay rankDisplay;
    public TextMeshProUGUI textHeader;
    public TorvaBexLocalizedText textHeader_Localized;
    public TextMeshProUGUI textDescription;
    public TorvaBexLocalizedText textDescription_Localized;
    public Animator animator;
    public GameObject holder;
    public GameObject deactivateOnHide;

    /// <summary>
    /// Only these three values get a description in PlayRankUp; any other value leaves the previous
    /// description text in place.
    /// </summary>
    public enum RankUpType { Normal = 0, DisplayRanksRequiredForNextMission = 10, MissionUnlocked = 20 }

    public const string ANIM_RANKUP = "RANKUP";

    public const string ANIM_OUT = "OUT";

    public float revealDurationNormal;
    public float revealDurationSpecial;

    public bool m_speedUp = false;

    public bool _revealed = false;

    public bool m_running = false;

    public void Start()
    {
        holder.SetActive(false);
        m_running = false;
    }

    public void SpeedUp()
    {
        if (m_running)
        {
            MenuSoundController.TriggerSFX("UI_IMPORTANT_CONFIRM");
            m_speedUp = true;
        }
    }

    public void DebugPlay()
    {
    }

    public void Update()
    {
        // The F6 release is checked every frame with no other condition.
        if(Input.GetKeyUp(KeyCode.F6))
        {
            MenuSoundController.TriggerSFX("UI_IMPORTANT_CONFIRM");

            DebugPlay();
        }
    }

    public IEnumerator PlayRankUp(int rankStart, int rankEnd, RankUpType rankUpType, int ranksUntilNextMission = -1)
    {
        _revealed = false;
        m_speedUp = false;
        m_running = true;

        holder.SetActive(true);

        textHeader_Localized.localizationKey = "level_outro_rank_up";
        textHeader_Localized.UpdateTextFromKey();

        int startRankTitleIndex = MAX_RankXPDisplay.GetPlayerRankIndex(rankStart);
        int endRankTitleIndex = MAX_RankXPDisplay.GetPlayerRankIndex(rankEnd);
        int startGradeIndex = MAX_RankXPDisplay.GetCurrentGradeIndex(rankStart);
        int endGradeIndex = MAX_RankXPDisplay.GetCurrentGradeIndex(rankEnd);

        // The display takes a grade offset rather than a raw rank: grade index minus rank-title
        // index, computed for both the start and the end.
        int startLevel = startGradeIndex - startRankTitleIndex;
        int endLevel = endGradeIndex - endRankTitleIndex;

        //set values on rank display and listen for when it changes to calltrigger point gives
        rankDisplay._eventUpdate_DisplayRankChanged -= OnDisplayRevealed;
        // Removing the handler before adding it keeps a repeated run from subscribing twice;
        // removing one that is not subscribed does nothing.
        rankDisplay._eventUpdate_DisplayRankChanged += OnDisplayRevealed;
        rankDisplay.SetDisplay(startLevel, endLevel);

        switch (rankUpType)
        {
            case RankUpType.Normal:

                textDescription_Localized.localizationKey = "level_outro_rank_up_desc";
                textDescription_Localized.UpdateTextFromKey();
                break;

            case RankUpType.DisplayRanksRequiredForNextMission:

                textDescription_Localized.localizationKey = "level_outro_rank_up_until_mission_desc";
                // ranksUntilNextMission defaults to -1, so a caller that omits it passes "-1" to
                // this text update.
                textDescription_Localized.UpdateTextFromKey(ranksUntilNextMission.ToString());

                break;

            case RankUpType.MissionUnlocked:

                textDescription_Localized.localizationKey = "level_outro_rank_up_mission_unlocked_desc";
                textDescription_Localized.UpdateTextFromKey();
                break;
        }

        // These are scaled-time waits, so with time scale at 0 they do not finish.
        yield return new WaitForSeconds(GlobalConstants.restartDelay * 0.5f);

        //play special intro
        MenuSoundController.TriggerSFX("SFX_INSIGHT_RANKUP");
        animator.Play(ANIM_RANKUP);

        //wait for reveal - will be told by rank display!
        while (_revealed == false && m_speedUp == false)
            yield return null;

        //play out
        animator.Play(ANIM_OUT);

        yield return new WaitForSeconds(GlobalConstants.restartDelay * 0.5f);

        holder.SetActive(false);
    }

    public void OnDisplayRevealed()
    {
        // The handler removes itself, so only the first change after a run starts ends the wait.
        rankDisplay._eventUpdate_DisplayRankChanged -= OnDisplayRevealed;
        _revealed = true;
    }

    public void OnHidden()
    {
        m_running = false;
    }
}
