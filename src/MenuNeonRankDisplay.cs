/*
 * Shows a rank number and plays a rank-up animation when the player's top level has grown. Refresh
 * reads the current top level, compares the cached and latest player data held by
 * ScreenHUDCountdown and, when they differ, updates the cache and runs OnRankUp from the old
 * cached value to the current one. OnRankUp plays the RANK_UP animator state and waits on two
 * flags that the animation events set: the number switches at the first event, and the idle state
 * returns after the second. SetDisplay runs the same sequence for ranks it is given.
 */
using TMPro;
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuNeonRankDisplay : MonoBehaviour
{
    /// <summary>
    /// HUD plays the rank-up at 1.25x speed and calls UpdateTopLevel with false; Hero plays at
    /// normal speed and uses UpdateTopLevel's default second argument.
    /// </summary>
    public enum DisplayType { HUD = 10, Hero = 20 }
    public DisplayType dType;

    public GameObject holder;
    public TextMeshProUGUI textRank;
    public Image imgBG;
    public Image imgInsert;

    public Animator animator;
    /// <summary>
    /// Set only by the animation events below; OnRankUp clears both before playing and polls them
    /// each frame.
    /// </summary>
    public bool _rankUpTextChange;
    public bool _rankUpAnimationComplete;
    public event Action _eventUpdate_DisplayRankChanged;

    // Shows startRank, then plays the rank-up to endRank and tells listeners once it is shown.
    public void SetDisplay(int startRank, int endRank)
    {
        Refresh(startRank);
        StartCoroutine(SetDisplayRoutine(startRank, endRank));
    }

    public IEnumerator SetDisplayRoutine(int startRank, int endRank)
    {
        yield return OnRankUp(startRank, endRank, false);
        _eventUpdate_DisplayRankChanged?.Invoke();
    }

    public void Start()
    {
        animator.Play("IDLE");
        Refresh();
    }

    public void Refresh(int rank)
    {
        textRank.text = rank.ToString();
    }

    public void Refresh()
    {
        // A negative top level shows as 0, e.g. -1 gives 0.
        int rank = Math.Max(ProgressionController.Instance.topLevel, 0);

        Refresh(rank);
        // Read before the cache is updated below, so it still holds the old rank the animation
        // starts from.
        int cachedTopLevel = ScreenHUDCountdown.Instance._playerDataCached.topLevel;
        switch (dType)
        {
            case DisplayType.HUD:
                // Equal cached and latest values mean no change since the last refresh, so the
                // number is shown without animating.
                if (ScreenHUDCountdown.Instance._playerDataCached.topLevel == ScreenHUDCountdown.Instance._playerDataLatest.topLevel)
                    return;
                ScreenHUDCountdown.Instance._playerDataCached.UpdateTopLevel(ScreenHUDCountdown.Instance._playerDataLatest.topLevel, false);
                StartCoroutine(OnRankUp(cachedTopLevel, rank, true));
                break;
            case DisplayType.Hero:
                if (ScreenHUDCountdown.Instance._playerDataCached.topLevel == ScreenHUDCountdown.Instance._playerDataLatest.topLevel)
                    return;
                ScreenHUDCountdown.Instance._playerDataCached.UpdateTopLevel(ScreenHUDCountdown.Instance._playerDataLatest.topLevel);
                StartCoroutine(OnRankUp(cachedTopLevel, rank, false));
                break;
        }
    }

    public System.Collections.IEnumerator OnRankUp(int startRank, int endRank, bool speedUp)
    {
        // A start rank of 0 skips the animation and shows the end rank at once.
        if (startRank == 0)
        {
            Refresh(endRank);
            yield break;
        }

        _rankUpAnimationComplete = false;
        _rankUpTextChange = false;

        if (speedUp)
            animator.speed = 1.25f;

        animator.Play("RANK_UP");

        // The routine stays here until the RANK_UP clip fires its number-change event.
        while (_rankUpTextChange == false)
            yield return null;

        Refresh(endRank);

        while (_rankUpAnimationComplete == false)
            yield return null;

        // Speed is reset whether or not it was raised, so a HUD rank-up does not leave the
        // animator running fast.
        animator.speed = 1f;
        animator.Play("IDLE");
    }

    //ANIMATION EVENT
    public void OnRankNumberChangeEvent()
    {
        _rankUpTextChange = true;
    }

    //ANIMATION EVENT
    public void OnAnimationCompleteEvent()
    {
        _rankUpAnimationComplete = true;
    }
}
