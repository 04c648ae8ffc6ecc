/*
 * Shows a single item picture during dialogue through the animator's SHOWN flag, either animated
 * or snapped straight to the SHOWN or HIDDEN state, while UpdateVisuals can scale the picture
 * directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenDialogueShownItem : MonoBehaviour
{
    public Animator shownItemAnimator;

    public ItemData _currentItem;

    public Image shownItemImage;
    public const string ANIMATOR_BOOL_SHOWN = "SHOWN";
    public const string ANIMATOR_STATE_SHOWN = "SHOWN";
    public const string ANIMATOR_STATE_HIDDEN = "HIDDEN";
    public const float ANIMATION_SHOW_DURATION = 0.4f;
    public const float ANIMATION_HIDE_DURATION = 0.1666f;

    public float easeInTime = ANIMATION_HIDE_DURATION;
    public float easeOutTime = ANIMATION_SHOW_DURATION;

    public void Setup(ItemData item)
    {
        // Setup always uses the animated path.
        ShowItem(item, true);
    }

    // Grows the item's picture in to the given progress (0 to 1).
    public void UpdateVisuals(float progress)
    {
        shownItemImage.transform.localScale = Vector3.one * progress;
    }

    public void Start()
    {
        
    }

    public void ShowItem(ItemData item, bool animate)
    {
        _currentItem = item;
        shownItemImage.sprite = item._sprite;
        // Resizes the image's rect to the sprite's own pixel size, so pictures of different sizes
        // keep their proportions.
        shownItemImage.SetNativeSize();

        shownItemAnimator.SetBool(ANIMATOR_BOOL_SHOWN, true);

        // Without animation the state is played and the animator advanced by one second, so the
        // final pose shows in this frame.
        if (!animate)
        {
            shownItemAnimator.Play(ANIMATOR_STATE_SHOWN);
            shownItemAnimator.Update(1);
        }
    }

    public void HideItem(bool animate)
    {
        shownItemAnimator.SetBool(ANIMATOR_BOOL_SHOWN, false);

        if (!animate)
        {
            shownItemAnimator.Play(ANIMATOR_STATE_HIDDEN);
            shownItemAnimator.Update(1);
        }
    }
}
