/*
 * PlayerUI's lock-on part and damage indicator setup: the lock-on toggle, the crosshair's reaction
 * when a target is highlighted or locked, and the copies of the damage indicator template with
 * their materials.
 */
using UnityEngine;

public partial class PlayerUI
{
    public UIInputToggle lockOnTargetToggle;
    public Animator lockOnAnimator;
    public bool _lockOnHighlighted;
    public bool _lockOnLocked;
    public MainMenu menu;
    public UIPointer pointer;
    public PlayerUIOptimization optimization;

    public void TriggerLockOnUIReaction(bool highlighted, bool locked)
    {
        _lockOnHighlighted = highlighted;
        _lockOnLocked = locked;
        if (lockOnAnimator != null)
        {
            lockOnAnimator.SetBool("highlighted", highlighted);
            lockOnAnimator.SetBool("locked", locked);
        }
    }

    public void SetupDamageIndicators()
    {
        damageIndicatorMaterialPropID = Shader.PropertyToID("_Amount");
        if ((damageIndicators == null || damageIndicators.Length == 0) && damageIndicatorTemplate != null)
            damageIndicators = new GameObject[] { damageIndicatorTemplate };
        damageIndicatorRoutines = new Coroutine[damageIndicators.Length];
        damageIndicatorMats = new Material[damageIndicators.Length];
        for (int i = 0; i < damageIndicators.Length; i++)
        {
            Renderer r = damageIndicators[i].GetComponent<Renderer>();
            damageIndicatorMats[i] = r != null ? r.material : new Material(Shader.Find("Unlit/Transparent"));
            damageIndicatorMats[i].SetFloat(damageIndicatorMaterialPropID, 0f);
        }
    }
}
