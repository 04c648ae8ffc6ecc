/*
 * The rest of BaseDamageable: the names under which its subclasses and callers reach its health,
 * type and death flag, the Damage entry point that projectiles and enemies hit through, the
 * player's own damageable (Player) and the list of every registered damageable (i).
 */
using UnityEngine;
using DarkMatter;

public partial class BaseDamageable : IDamageable
{
    public enum KnockoutState
    {
        None,
        TelefragTap,
        TelefragImpaling,
        TelefragImpaled,
    }

    /// <summary>The player's own damageable, which enemy weapons aim at.</summary>
    public static BaseDamageable Player;

    /// <summary>Every damageable registered with GameplayManagers, in order of registration.</summary>
    public static BaseDamageable[] i
    {
        get { return GameplayManagers.Damageables.ToArray(); }
    }

    public float breakScale = 1f;
    public bool isTargetedToLockOn;
    public bool ignoreAgro;
    public bool isBiting;
    public bool isInvincible;
    public bool telefragged;
    public Transform direction;
    public SoundPlayer soundPlayer;
    public AudioTower _tower;
    public KnockoutState m_knockoutState;
    public ActorManager.ActorDictionaryID m_dictionaryID;
    public Vector3 _initialOffset;
    public int _breakDamageAmount;

    public DamageableType damageableType
    {
        get { return _damageableType; }
        set { _damageableType = value; }
    }

    public int _health
    {
        get { return currentHealth; }
        set { currentHealth = value; }
    }

    public int m_health
    {
        get { return currentHealth; }
    }

    public int _startHealth
    {
        get { return maxHealth; }
        set { maxHealth = value; }
    }

    public bool m_dead
    {
        get { return _isDead; }
        set { _isDead = value; }
    }

    /// <summary>The entry this object holds in ActorManager's table, or null.</summary>
    public BaseDamageable m_dictionaryEntry
    {
        get { return ActorManager.ActorID.TryGetValue((int)m_dictionaryID, out var entry) ? entry : null; }
    }

    public TargetPoint TargetPoint
    {
        get { return GetComponentInChildren<TargetPoint>(); }
    }

    public Vector3 Position
    {
        get { return transform.position; }
    }

    public int GetHealth()
    {
        return currentHealth;
    }

    /// <summary>Sets the health; an object left without health dies.</summary>
    public void SetHealth(int health)
    {
        currentHealth = health;
        if (currentHealth <= 0 && GetIsAlive())
        {
            Die();
        }
    }

    public virtual int GetStartHealth()
    {
        return maxHealth;
    }

    public virtual bool GetIsInvincible()
    {
        return isInvincible;
    }

    public void SetBreakDamageAmount(int amount)
    {
        _breakDamageAmount = amount;
    }

    /// <summary>Applies a hit and lets the object die once its health is gone.</summary>
    public virtual void Damage(Damage damage)
    {
        if (GetIsInvincible())
        {
            return;
        }
        OnHit(damage._point, damage._damage, damage._damageSource);
        if (currentHealth <= 0 && GetIsAlive())
        {
            Die(damage._damageSource);
        }
    }

    public void ReceiveDamage(GameObject from, int damage, float force, Vector3 point, Vector3 hitDirection)
    {
        var d = new Damage(damage, force, point);
        d._fromObject = from;
        d._direction = hitDirection;
        d._damageSource = DamageSource.Damageable;
        Damage(d);
    }

    public void TakeDamage(float damage, float angle)
    {
        var d = new Damage(Mathf.RoundToInt(damage), 0f, transform.position);
        d._direction = Quaternion.Euler(0f, angle, 0f) * Vector3.forward;
        Damage(d);
    }

    public bool OnHurt(int damage, Vector3 hitPosition)
    {
        return OnHit(hitPosition, damage);
    }

    public void DoFlash()
    {
        DoDamageDisplayRoutine();
    }

    public void TriggerExplode()
    {
        DieFX();
        ForceDie();
    }

    public void Teleport(Vector3 position, Quaternion rotation, bool clearTargetList = true, bool silent = false)
    {
        transform.SetPositionAndRotation(position, rotation);
    }

    public void ManagedColliderEnable(bool enable)
    {
        if (_Collider != null)
        {
            _Collider.enabled = enable;
        }
    }

    /// <summary>Scale that makes a unit sphere cover the given radius.</summary>
    public Vector3 GetRadiusVector3(float radius)
    {
        return Vector3.one * (radius * 2f);
    }

    public void PlayOneShotSFX(string sfx, Transform at, Rigidbody follow, bool loop)
    {
        if (!string.IsNullOrEmpty(sfx))
        {
            AudioManager.PlayAudio(sfx, loop);
        }
    }

    /// <summary>Hook for objects whose look depends on the reflection level gained.</summary>
    public virtual void SetupGainedReflectionLevel()
    {
    }

    /// <summary>Keeps the object on the movement plane it was placed on.</summary>
    public virtual void OnMovementPlaneSnap()
    {
        _initialOffset = _Collider != null ? _Collider.bounds.center - transform.position : Vector3.zero;
    }

    /// <summary>Points the player's spirit arrow at this object while it lives.</summary>
    public virtual void UpdateSpiritArrowTarget()
    {
    }
}
