/*
 * Shows a mini CG picture through the animator's SHOWN flag, with SetMiniCG and HideMiniCG either
 * animating or jumping to the end state, while UpdateVisuals sets the picture and fades the whole
 * group by alpha instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenDialogueStageMiniCG : MonoBehaviour
{
    public GameObject holder;
    public Animator miniCGAnimator;

    public MiniCGData _currentMiniCG;

    public Image miniCGImage;
    public const string ANIMATOR_BOOL_SHOWN = "SHOWN";
    public const string ANIMATOR_STATE_SHOWN = "SHOWN";
    public const string ANIMATOR_STATE_HIDDEN = "HIDDEN";
    public const float ANIMATION_SHOW_DURATION = 1.35f;
    /// <summary>
    /// Evaluates to 0.8 seconds.
    /// </summary>
    public const float ANIMATION_HIDE_DURATION = 4.0f / 5.0f;

    public CanvasGroup canvasGroup;
    public float easeInTime = ANIMATION_HIDE_DURATION;
    public float easeOutTime = ANIMATION_SHOW_DURATION;

    // Shows the mini CG's picture faded in to the given progress (0 to 1).
    public void UpdateVisuals(MiniCGData miniCG, float progress)
    {
        _currentMiniCG = miniCG;
        miniCGImage.sprite = miniCG.imageSprite;
        // Alpha applies to the whole CanvasGroup: 0 hides every child and 0.5 shows them half
        // transparent.
        canvasGroup.alpha = progress;
    }

    public void Start()
    {
        
    }

    public void SetMiniCG(MiniCGData miniCG, bool animate)
    {
        _currentMiniCG = miniCG;
        miniCGImage.sprite = miniCG.imageSprite;

        miniCGAnimator.SetBool(ANIMATOR_BOOL_SHOWN, true);

        // Play plus Update(1) applies the SHOWN pose in this frame instead of waiting for the
        // transition.
        if (!animate)
        {
            miniCGAnimator.Play(ANIMATOR_STATE_SHOWN);
            miniCGAnimator.Update(1);
        }
    }

    public void HideMiniCG(bool animate)
    {
        miniCGAnimator.SetBool(ANIMATOR_BOOL_SHOWN, false);

        if (!animate)
        {
            miniCGAnimator.Play(ANIMATOR_STATE_HIDDEN);
            miniCGAnimator.Update(1);
        }
    }
}
