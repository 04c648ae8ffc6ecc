/*
 * Singleton component that owns one Ink Story. It names the story ID, the game variables and the
 * commands it uses as string constants. Its methods start a story from a string ID, sync game
 * variables, and save and load story state.
 */
using ClockStone;
using Global;
using Ink.Runtime;
using UnityEngine;

public class StoryEngine : SingletonMonoBehaviour<StoryEngine>
{
    /// <summary>
    /// Ink.Runtime.Story is the runtime object that steps through a compiled Ink story and holds
    /// its variables and state.
    /// </summary>
    public Story _story;

    // Ink ID for main
    public const string MAIN_INK_ID = "main";

    // Game variables
    public const string VAR_ID_MONEY = "money";
    public const string VAR_ID_MEDALS = "medals";
    public const string VAR_ID_RANK = "neon_rank";
    public const string VAR_ID_RANK_FOR_NEXT_MISSION = "neon_rank_for_next_mission";
    public const string VAR_ID_MONEY_LORE = "money_lore";
    public const string VAR_ID_CURRENT_MISSION = "current_mission";
    public const string VAR_ID_CONFESSIONAL_PASSWORD = "confessional_password";
    public const string VAR_ID_CONFESSIONAL_UNLOCKED = "confessional_unlocked";
    public const string VAR_ID_MEDALS_FOR_NEXT_MISSION = "medals_for_next_mission";
    public const string VAR_ID_MONEY_LORE_FOR_NEXT_UNLOCK = "money_lore_for_next_unlock";

    // Functions
    public const string CMD_ACTORS = "cast";
    public const string CMD_ACCEPT_MISSION = "ACCEPT_MISSION";
    public const string CMD_PLAY_MISSION = "PLAY_MISSION";

    // PlayerPrefs key of the saved story state
    public const string STORY_STATE_KEY = "ink_story_state";


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AwakeSingleton()
    {
        StartStory(MAIN_INK_ID);
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StartStory(string storyID)
    {
        _story = new Story(Singleton<Game>.Instance._dialogueData.GetStoryJSON(storyID));
        SyncGameVariables();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SyncGameVariables()
    {
        _story.variablesState[VAR_ID_MONEY] = Hub._instance._vars._money;
        _story.variablesState[VAR_ID_MEDALS] = Hub._instance._vars._medals;
        _story.variablesState[VAR_ID_RANK] = Hub._instance._vars.NeonRank;
        _story.variablesState[VAR_ID_RANK_FOR_NEXT_MISSION] = Hub._instance._vars.NextRankThreshold;
        _story.variablesState[VAR_ID_MONEY_LORE] = Hub._instance._vars._moneyLore;
        _story.variablesState[VAR_ID_CURRENT_MISSION] = Hub._instance._vars._GetMissionData().GetMissionID();
        _story.variablesState[VAR_ID_CONFESSIONAL_PASSWORD] = Hub._instance._vars._confessionalPassword;
        _story.variablesState[VAR_ID_MEDALS_FOR_NEXT_MISSION] = Hub._instance._vars._GetMissionData().GetNextMedalThreshold();
        _story.variablesState[VAR_ID_MONEY_LORE_FOR_NEXT_UNLOCK] = Hub._instance._vars._GetMissionData().GetNextMoneyLoreThreshold();
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SaveStoryState()
    {
        PlayerPrefs.SetString(STORY_STATE_KEY, _story.state.ToJson());
        PlayerPrefs.Save();
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LoadStoryState()
    {
        if (PlayerPrefs.HasKey(STORY_STATE_KEY))
            _story.state.LoadJson(PlayerPrefs.GetString(STORY_STATE_KEY));
    }
}
