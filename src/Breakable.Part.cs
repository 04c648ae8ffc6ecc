/*
 * The rest of Breakable: its default health, the break sound chosen from its category, the
 * per-object overrides (_parms), the hit that breaks it and the explosions that set it off.
 */
using System.Collections;
using UnityEngine;

public partial class Breakable : IExplodeable
{
    [System.Serializable]
    public class BreakableParams
    {
        public string breakSoundOverride;
    }

    public BreakableParams _parms;
    public bool _contolledByProjectile;
    public bool invincibleForExplosion;

    public string BreakSFX
    {
        get
        {
            if (!string.IsNullOrEmpty(breakSound))
            {
                return breakSound;
            }
            return onBreakSFXType == BreakSFXCategory.None ? null : "BREAK_" + onBreakSFXType.ToString().ToUpperInvariant();
        }
    }

    public override int GetStartHealth()
    {
        return BREAKABLE_HEALTH;
    }

    public bool GetIsInvincibleForExplosion()
    {
        return invincibleForExplosion;
    }

    /// <summary>
    /// Takes the damage through the base hit (sound, health, flash) and breaks the object when its
    /// health is gone. Returns whether it broke.
    /// </summary>
    public bool OnBreakableHit(Vector3 hitDirection, bool noKnockback, int damage)
    {
        bool wasAlive = GetIsAlive();
        base.OnHit(transform.position, damage);
        if (currentHealth > 0 || !wasAlive)
        {
            return false;
        }
        DieFX();
        DieSFX();
        if (GetIsAlive())
        {
            Die();
        }
        return true;
    }

    /// <summary>
    /// A blast at position: the bomb damage falls off with the distance to this object (the Damage
    /// model's falloff over the radius), and a body is pushed away from the blast and upwards.
    /// </summary>
    public void Explode(float force, Vector3 position, float radius, float upwardsModifier)
    {
        var blast = new Damage(BOMB_DAMAGE, force, position) { _sender = transform, _damageSource = DamageSource.Explosion };
        int damage = Mathf.RoundToInt(blast.ExplosionDamageAmountCalculation(blast, position, radius, true));
        OnHitBomb((transform.position - position).normalized, damage);
        var body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.AddExplosionForce(force, position, radius, upwardsModifier);
        }
    }

    public IEnumerator DestructionRoutine()
    {
        yield return new WaitForSeconds(BreakablePlatform.LIFETIME);
        Destroy(gameObject);
    }
}
