/*
 * Drives the weapon HUD for the active card. PlayerUICardHUD caches the weapon icon material and
 * holds a set of ability icons. UpdateHUD shows or hides every icon based on clip size and ammo,
 * and the discard lock plays animator states. Each PlayerUICardHUDAbilityIcon picks a texture from
 * the card's ability and rank, then tints it as exhausted or by quality. Setup must run first so
 * each icon has its shared material cached.
 */
using TMPro;
using UnityEngine;

public class PlayerUICardHUD : MonoBehaviour
{
    public TextMeshPro textAmmo;
    public Renderer weaponIconRenderer;
    public Material _weaponIconMat;

    public PlayerUICardHUDAbilityIcon[] abilityIcon;

    public GameObject abilityIconHolder;
    public GameObject abilityIconLockHolder;
    public Animator abilityIconLockHolderAnimator;
    public const string ANIMATOR_ID_TRY = "TRY";
    public const string ANIMATOR_ID_IDLE = "IDLE";

    public bool _isLocked = false;

    public void Setup()
    {
        // sharedMaterial is the material shared by every renderer using it, so the tint writes
        // elsewhere reach all of them.
        _weaponIconMat = weaponIconRenderer.sharedMaterial;

        foreach (PlayerUICardHUDAbilityIcon icon in abilityIcon)
        {
            icon.Initialize();
        }
    }

    public void UpdateHUD(PlayerCard card)
    {
        foreach (PlayerUICardHUDAbilityIcon icon in abilityIcon)
        {
            // Icons show only when the card has a positive clip size and ammo left. Every icon
            // gets the same state.
            if (card.data.clipSize <= 0 || card.currentAmmo <= 0)
            {
                icon.SetAbility(card, false);
                continue;
            }

            icon.SetAbility(card, true);
        }
    }

    public void SetDiscardLock(bool isLocked)
    {
        _isLocked = isLocked;

        // Locking plays IDLE and unlocking plays TRY.
        abilityIconLockHolderAnimator.Play(isLocked == true ? ANIMATOR_ID_IDLE : ANIMATOR_ID_TRY);
    }

    public void TryDiscard()
    {
        // Plays TRY only while locked; when unlocked, nothing happens.
        if (_isLocked == false)
        {
            return;
        }

        abilityIconLockHolderAnimator.Play(ANIMATOR_ID_TRY);
    }
}

[System.Serializable]
public class PlayerUICardHUDAbilityIcon
{
    public Renderer abilityIconRenderer;
    public Material _abilityIconMat;

    public void Initialize()
    {
        // Writes to this shared material affect every renderer that uses it.
        _abilityIconMat = abilityIconRenderer.sharedMaterial;
    }

    public void SetAbility(PlayerCard card, bool abilityAvailable)
    {
        if (abilityAvailable == true)
        {
            //button is shown
            switch (card.data.ability)
            {
                case PlayerCardAbility.THROW_PILL:
                {
                    // Always uses the first pill icon, whatever the card's rank.
                    _abilityIconMat.SetTexture("_MainTex", Database_PlayerCards.instance.icon_ThrowPills[0]);
                    abilityIconRenderer.transform.parent.gameObject.SetActive(true);
                    break;
                }
                case PlayerCardAbility.SHIELD_BURST:
                {
                    _abilityIconMat.SetTexture("_MainTex", Database_PlayerCards.instance.icon_ShieldBurst);
                    abilityIconRenderer.transform.parent.gameObject.SetActive(true);
                    break;
                }
                case PlayerCardAbility.BERSERK_MODE:
                {
                    // Indexed by rank, so the icon array needs an entry for every rank used.
                    _abilityIconMat.SetTexture("_MainTex", Database_PlayerCards.instance.icon_ThrowKnives[card.rank]);
                    abilityIconRenderer.transform.parent.gameObject.SetActive(true);
                    break;
                }
                default:
                {
                    // Falls back to no texture when the card has no icon array or it is too short.
                    // For example, rank 2 with only two icons gives null.
                    _abilityIconMat.SetTexture("_MainTex", card.data.icon == null || card.data.icon.Length <= card.rank ? null : card.data.icon[card.rank]);
                    abilityIconRenderer.transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            //button is hidden
            _abilityIconMat.SetTexture("_MainTex", null);
            abilityIconRenderer.transform.parent.gameObject.SetActive(false);
        }

        // The exhausted tint applies only to clip sizes above 1 with no ammo. A clip size of 1 or
        // less keeps its quality or advanced tint even when empty.
        switch (card.data.clipSize > 1 && card.currentAmmo <= 0)
        {
            case true:
            {
                _abilityIconMat.SetColor("_TintColor", Database_Colors.instance.exhausted);
                break;
            }

            default:
            {
                _abilityIconMat.SetColor("_TintColor", card.data.IsAdvanced == false ? WeaponArmour.GetColorFromRank(card.data.quality) : Database_Colors.instance.noRed);
                break;
            }
        }
    }
}
