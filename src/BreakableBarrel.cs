/*
 * An explosive barrel whose type sets its scale. On death it adds a vanish effect and pushes every
 * IExplodeable on the character or fragile-environment layers within 40 units of its blast point.
 * The blast point is the override transform if one is set, otherwise the collider centre. The
 * override is cleared after the effect and again after death.
 */
using UnityEngine;

public class BreakableBarrel : Breakable
{
    public enum BarrelType
    {
        Standard,
        Big = 10,
    }

    public const float BIG_BARREL_SCALE = 1.68f;

    public const float HALF_HEIGHT = 1.35f;

    public const float barrelExplosionPushForce = 80f;

    public const float barrelExplosionPushUpFactor = 44f;

    public Collider barrelSecondCollider;
    public Transform _explosionPositionOverride;
    public Collider[] _colliderHits;
    public BarrelType barrelType;

    // A spawned barrel takes the size of its type and sets itself up.
    public void OnSpawn()
    {
        SetBarrelType(barrelType);
        Setup();
    }

    public void SetBarrelType(BarrelType bType)
    {
        onBreakSFXType = BreakSFXCategory.ExplosiveBarrel;
        // Big barrels scale uniformly by 1.68, the BIG_BARREL_SCALE value; any other type resets
        // to unit scale.
        if (bType == BarrelType.Big)
        {
            base.transform.localScale = new Vector3(1.68f, 1.68f, 1.68f);
        }
        else
        {
            base.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public override void OnHitBomb(Vector3 direction, int damage)
    {
        // manualBreakOnly is lifted for this call only, so bombs always break a barrel, and is
        // then restored.
        bool wasManualBreakOnly = manualBreakOnly;
        manualBreakOnly = false;
        base.OnHitBomb(direction, damage);
        manualBreakOnly = wasManualBreakOnly;
    }

    public override void DieFX()
    {
        base.DieFX();
        ParticleManager.Instance.PlayParticle(ParticleManager.ParticleID.Barrel_Vanish, _collider.ClosestPointOnBounds(_explosionPositionOverride != null ? _explosionPositionOverride.position : _collider.bounds.center), Vector3.one);
        // The overlap radius of 40 matches the gizmo. Each explodeable receives push force 80,
        // radius 40 and up factor 44, which are the two barrel push constants.
        var overlapSphere = Physics.OverlapSphere(_explosionPositionOverride != null ? _explosionPositionOverride.position : _collider.bounds.center, 40f, Layers.Characters | Layers.FragileEnvironment);
        foreach (var collider2D in overlapSphere)
        {
            if (collider2D.TryGetComponent<IExplodeable>(out var explodeable))
            {
                var barrelPosition = _explosionPositionOverride != null ? _explosionPositionOverride.position : _collider.bounds.center;
                explodeable.Explode(80f, barrelPosition, 40f, 44f);
            }
        }

        _explosionPositionOverride = null;
    }

    public override void DieSFX()
    {
        const string sound_id = "BARREL_CONTENTS_CORE_EXPLOSION";
        base.DieSFX();
        // The core explosion sound plays only when SoundPlayer reports that the ID does not
        // already exist.
        if (soundPlayer != null && !SoundPlayer.DoesIDAlreadyExist(sound_id))
        {
            soundPlayer.TryPlayWithID(sound_id);
        }
    }

    public void SetPositionOverride(Transform t)
    {
        _explosionPositionOverride = t;
    }

    public override void Die(DamageSource damageSource = DamageSource.Unknown)
    {
        base.Die(damageSource);
        _explosionPositionOverride = null;
    }

    public void OnDrawGizmos()
    {
        if (_explosionPositionOverride != null)
        {
            Gizmos.DrawWireSphere(_explosionPositionOverride.position, 40f);
        }
    }
}
