/*
 * Base behaviour for destructible props. Start health comes from an override or a default. Hits
 * are refused once health is gone, or while a prop is manual-only and no manual call is running.
 * Death plays a break sound, break particles and any attached fracture explosion. The manual hit
 * methods rename the object, drop its actor-table entry and set a bypass flag around the normal
 * hit path, then restore the dead flag.
 */
using UnityEngine;

public partial class Breakable : BaseDamageable
{
    public const int BREAKABLE_HEALTH = 40;

    public const int BOMB_DAMAGE = 40;

    public Vector3 BREAKABLE_SQUASH_SCALE = new Vector3(1.2f, 0.8f, 1.2f);

    [Header("Breakable")]
    public BreakSFXCategory onBreakSFXType = BreakSFXCategory.ExplosiveBarrel;

    public string breakSound;

    public int breakableHealthOverride;

    [Tooltip("Manual Break Only means this breakable cannot be damaged without a direct function call")]
    public bool manualBreakOnly;

    public bool _manualBreakBypass;

    public BreakableFractureFX _fractureFX; // Replacement for the basic explosion effect

    public const float FRACTURE_EXPLODE_FORCE = 8f;

    public const float FRACTURE_EXPLODE_RADIUS = 10f;

    public const float FRACTURE_EXPLODE_UP_MODIFIER = 1f;

    public const float FRACTURE_DAMAGE_SCALE = 0.025f;

    public string _ambientSFX;

    public enum BreakSFXCategory
    {
        None = 0,
        Rock = 10,
        Wood = 20,
        Chest = 30,
        Glass = 40,
        ExplosiveBarrel = 50,
    }

    public bool OverrideBreakable()
    {
        base.gameObject.name += "_BROKEN";
        if (m_dictionaryEntry != null && m_dictionaryID != 0 && ActorManager.Instance.ActorIDPositionIsSet(m_dictionaryID))
        {
            ActorManager.ActorID.Remove((int)m_dictionaryID);
        }
        // The return value is false for manual-only props, telling callers whether normal hits can
        // break this prop.
        return !manualBreakOnly;
    }

    public override void Setup()
    {
        OnMovementPlaneSnap();
        SetupGainedReflectionLevel();
        // A positive breakableHealthOverride wins; zero or negative falls back to GetStartHealth.
        if (breakableHealthOverride > 0)
            _startHealth = breakableHealthOverride;
        else
            _startHealth = GetStartHealth();

        _health = _startHealth;

        if (m_dictionaryEntry != null && m_dictionaryID != 0 && ActorManager.Instance.ActorIDPositionIsSet(m_dictionaryID))
            ActorManager.ActorID.Remove((int)m_dictionaryID);

        if (_fractureFX)
        {
            // Unparenting the fracture effect stops it following this object's transform; DieFX
            // later places it at the prop's position and rotation when the prop breaks.
            _fractureFX.transform.parent = null;
        }

        // The ambient sound starts only when a name is set and the misc sound player exists, and
        // it plays at the collider centre.
        if (_ambientSFX != null && AudioManager.Main?.SoundPlayerMisc != null)
        {
            AudioManager.Main.SoundPlayerMisc.Play(_ambientSFX, _collider.GetModifiedBounds().Center(), true, this);
        }
    }

    public bool OnHitManual(Vector3 hitPosition, int damage)
    {
        // m_dead is saved and put back after the hit, so even a killing manual hit leaves the flag
        // as it was; the bypass flag is true only during the OnHit call.
        bool was_dead = m_dead;
        var res = OverrideBreakable();
        _manualBreakBypass = true;
        OnHit(hitPosition, damage);
        _manualBreakBypass = false;
        m_dead = was_dead;
        return res;
    }

    public void OnHitBombManual(Vector3 direction, int damage)
    {
        bool was_dead = m_dead;
        OverrideBreakable();
        _manualBreakBypass = true;
        OnHitBomb(direction, damage);
        _manualBreakBypass = false;
        m_dead = was_dead;
    }

    public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
    {
        // A hit returns false when health is at or below zero, or when the prop is manual-only and
        // no manual call is in progress.
        if (m_health <= 0 || (manualBreakOnly && !_manualBreakBypass))
        {
            return false;
        }
        // Any known damage source suppresses knockback; only the Unknown source, the default,
        // allows it.
        return OnBreakableHit(hitPosition.normalized, noKnockback: damageSource != DamageSource.Unknown, damage);
    }

    public override void OnHitBomb(Vector3 direction, int damage)
    {
        if (!manualBreakOnly || _manualBreakBypass)
            base.OnHitBomb(direction, damage);
    }

    public override Vector3 GetSquashScale() => BREAKABLE_SQUASH_SCALE;

    public override void DieFX()
    {
        string sound_to_play = BreakSFX;
        // A non-empty override in _parms replaces the category sound.
        if (_parms != null && !string.IsNullOrEmpty(_parms.breakSoundOverride))
        {
            sound_to_play = _parms.breakSoundOverride;
        }
        // If the local sound player cannot play the sound, it is played globally instead, except
        // for a platform whose sound ID already exists.
        if (!soundPlayer || sound_to_play == null || !soundPlayer.TryPlayWithID(sound_to_play))
        {
            if (this is not BreakablePlatform || !SoundPlayer.DoesIDAlreadyExist(sound_to_play))
                AudioManager.Main.PlayGlobal(sound_to_play);
        }

        ParticleManager.Instance.PlayParticle(ParticleManager.ParticleID.Break, base.transform, _collider.GetBounds().Center(), Vector3.one);
        // Chests get an extra particle effect, tilted 30 degrees about X.
        if (onBreakSFXType == BreakSFXCategory.Chest)
        {
            var temp_effect = ParticleManager.Instance.PlayParticleParent(base.transform, ParticleManager.ParticleID.Breakable_Chest_VFX, StaticTransformList.GetStaticPosition(WorldPosition.Front_Core));
            temp_effect.transform.rotation = Quaternion.Euler(30, 0, 0);
        }

        if (_fractureFX)
        {
            _fractureFX.gameObject.SetActive(value: true);
            _fractureFX.transform.SetPositionAndRotation(base.transform.position, base.transform.rotation);
            _fractureFX.ExplodeDefault();

        }
        StopAllCoroutines();
    }

    public override void DieSFX()
    {
        if (DataManager.instance?.PlayerHasItem(Items.Boots) ?? false)
        {
            AudioManager.Main.PlayEventGlobal(AudioSFXAsset.GetEventName(AudioSFXAsset.GetCharacterAudioType("BreakableBoots")), 1);
        }
        else
        {
            AudioManager.Main.PlayEventGlobal(AudioSFXAsset.GetEventName(AudioSFXAsset.GetHoverShipAudioType("BreakableBoots")), 1);
        }
        // Platforms get only the boots sound event here; the per-prop break sound is skipped.
        if (this is BreakablePlatform)
        {
            return;
        }
        string sound_to_play = BreakSFX;
        if (_parms != null && !string.IsNullOrEmpty(_parms.breakSoundOverride))
        {
            sound_to_play = _parms.breakSoundOverride;
        }
        if ((bool)soundPlayer && sound_to_play != null)
        {
            soundPlayer.TryPlayWithID(sound_to_play);
        }
    }
}
