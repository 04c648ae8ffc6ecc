using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The little panel on CharacterPage that displays how many fragments have been collected in this relationship.
/// </summary>
public class MenuCharacterRelationshipMemoryFragmentDisplay : MonoBehaviour
{
    /// <summary>
    /// The CanvasGroup the display uses to fade in/out.
    /// </summary>
    public CanvasGroup memoryFragmentDisplayGroup;
    /// <summary>
    /// The transform that holds the counter text.
    /// </summary>
    public Transform counterTextHolder;
    /// <summary>
    /// The TMP_Text that displays how many fragments have been collected in this relationship.
    /// </summary>
    public TMPro.TextMeshProUGUI counterText;

    /// <summary>
    /// How long collecting a fragment (but before leveling up, if applicable) should take.
    /// </summary>
    public float timeXPFill = 1.25f;
    /// <summary>
    /// How long the display should be visible when the ActorInfo chunk is visible on CharacterPage.
    /// </summary>
    public float timeVisible = 3f;
    /// <summary>
    /// How long to wait after collecting a fragment and not leveling up.
    /// </summary>
    public float timeAfterXPFill = 1.5f;
    /// <summary>
    /// How long to wait after collecting the fragment and leveling up.
    /// </summary>
    public float timeAfterLevelUp = 3f;

    /// <summary>
    /// The last value that SetFragmentCount() was called with.
    /// </summary>
    public int _currentFragmentCount = -1;

    /// <summary>
    /// The UIAnimatorHelper on the LevelUpAnimation child.
    /// </summary>
    public UIAnimatorHelper levelUpAnimationHelper;

    /// <summary>
    /// Clear illegal references.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by Unity.")]
    public void Awake()
    {
        if (memoryFragmentDisplayGroup != null && memoryFragmentDisplayGroup == this)
            memoryFragmentDisplayGroup = null;

        if (memoryFragmentDisplayGroup == null)
        {
            Debug.LogWarning($"MemoryFragmentDisplay.memoryFragmentDisplayGroup is null!");
        }

        if (levelUpAnimationHelper != null && levelUpAnimationHelper == this)
            levelUpAnimationHelper = null;

        if (levelUpAnimationHelper == null)
        {
            Debug.LogWarning($"The UIAnimatorHelper on this is null!");
        }
    }

    /// <summary>
    /// Set how many fragments the player has found in the current relationship, immediately.
    /// </summary>
    /// <param name="count"></param>
    /// <param name="animate"></param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called from outside.")]
    public void SetFragmentCount(int count, bool animate)
    {
        _currentFragmentCount = count;
        SetAlpha(1f);
        counterText.text = count.ToString();
    }

    /// <summary>
    /// Set the alpha of the display.
    /// </summary>
    /// <param name="alpha"></param>
    public void SetAlpha(float alpha)
    {
        memoryFragmentDisplayGroup.alpha = alpha;
    }

    /// <summary>
    /// Fade into/out from visible.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="animate"></param>
    /// <returns></returns>
    public IEnumerator SetVisible(bool visible, bool animate)
    {
        if (visible == true)
            counterText.text = _currentFragmentCount.ToString();

        float duration;
        if (animate == true)
            duration = 0.35f;
        else
            duration = 0f;

        float alphaStart = memoryFragmentDisplayGroup.alpha;
        float alphaEnd;

        if (visible == true)
        {
            alphaEnd = 1f;
            memoryFragmentDisplayGroup.gameObject.SetActive(true);
        }
        else
        {
            alphaEnd = 0f;
        }

        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            float alpha = Mathf.Lerp(alphaStart, alphaEnd, t / duration);
            memoryFragmentDisplayGroup.alpha = alpha;

            yield return null;
        }

        memoryFragmentDisplayGroup.alpha = alphaEnd;
        if (visible == false)
            memoryFragmentDisplayGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Animate the display gauge filling up from the previous number of found fragments to the new number.
    /// </summary>
    /// <param name="startCount"></param>
    /// <param name="endCount"></param>
    /// <param name="completesSet"></param>
    /// <returns></returns>
    public IEnumerator CollectFragmentRoutine(int startCount, int endCount, bool completesSet)
    {
        _currentFragmentCount = startCount;

        yield return SetVisible(true, true);

        yield return null;
        yield return null;
        yield return null;

        yield return counterTextHolder.rotationalBobRoutine(0.05f, 0.35f);

        float timeFillStart = Time.time;
        while (Time.time - timeFillStart <= timeXPFill)
        {
            float t = (Time.time - timeFillStart) / timeXPFill;
            float count = Mathf.Lerp(startCount, endCount, t);
            counterText.text = Mathf.FloorToInt(count).ToString();

            yield return null;
        }

        counterText.text = endCount.ToString();

        yield return new WaitForSeconds(1.5f);

        if (completesSet == true)
        {
            yield return new WaitForSeconds(timeAfterLevelUp);
        }
        else
        {
            yield return new WaitForSeconds(timeAfterXPFill);
        }

        yield return SetVisible(false, true);
    }
}
