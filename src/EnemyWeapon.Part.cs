/*
 * The rest of EnemyWeapon: the data a weapon loads from its text asset (ID, index in its owner's
 * list, attack and reload lengths), the owner it is set up for, its state as the enemy's state
 * machine reads it, and the stop, resume and reset calls that machine makes.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

public partial class EnemyWeapon
{
    public enum State
    {
        Idle,
        Attacking,
        Reloading,
    }

    [Serializable]
    public class WeaponData
    {
        public string ID;
        public int index;
        public float attackLength;
        public float reloadLength;
        public int damage;
    }

    /// <summary>While set, hover turrets turn to their target on their own.</summary>
    public static bool AUTOTARGET_HOVER_TURRET_ENABLED;

    /// <summary>Until this time no enemy weapon starts an attack.</summary>
    public static float _attackCooldownUntil;

    /// <summary>Modifiers this weapon adds to the player while it acts on them.</summary>
    public class Modifiers
    {
        public SourceFlag EnableSlowmoCancel = new SourceFlag();
    }

    public WeaponData data;
    public Modifiers AddedModifiers = new Modifiers();
    public EnemyProjectileSpawner projectileSpawner;
    public Enemy _owner;

    public static void StartAttackCD(float cooldown)
    {
        _attackCooldownUntil = Time.time + cooldown;
    }

    public Enemy Owner
    {
        get { return _owner; }
    }

    /// <summary>The point the weapon fires from: its holder, else the weapon itself.</summary>
    public Transform weaponOrigin
    {
        get { return weaponHolder != null ? weaponHolder.transform : transform; }
    }

    /// <summary>
    /// Plays the strike effect while nTime runs to 1: the effect stands between the two sides,
    /// grows to scale, and looks at the forced shader position when one is given.
    /// </summary>
    public void SpawnHUDEffect(Transform effect, ref float nTime, Vector3 sideA, Vector3 sideB, Vector3 scale, Vector3 forcedShaderPosition = default)
    {
        if (effect == null)
        {
            return;
        }
        float t = Mathf.Clamp01(nTime);
        effect.position = weaponOrigin.position + Vector3.Lerp(sideA, sideB, t);
        effect.localScale = scale * t;
        if (forcedShaderPosition != Vector3.zero)
        {
            effect.LookAt(forcedShaderPosition);
        }
    }

    public string ID
    {
        get { return data != null && !string.IsNullOrEmpty(data.ID) ? data.ID : weaponID; }
    }

    public float attackLengthValue
    {
        get { return attackLength; }
    }

    public float reloadLengthValue
    {
        get { return reloadLength; }
    }

    public void Setup(Enemy owner)
    {
        _owner = owner;
        if (data == null)
        {
            data = new WeaponData();
        }
        if (string.IsNullOrEmpty(data.ID))
        {
            data.ID = weaponID;
        }
        SetCollidersToIgnore(owner.GetCollidersToIgnore());
    }

    /// <summary>Reads the weapon's JSON data; its lengths and damage replace the weapon's own.</summary>
    public void SetData(TextAsset asset)
    {
        data = asset != null && !string.IsNullOrEmpty(asset.text) ? JsonConvert.DeserializeObject<WeaponData>(asset.text) : new WeaponData();
        weaponID = data.ID;
        attackLength = data.attackLength;
        reloadLength = data.reloadLength;
        weaponDamage = data.damage;
    }

    public State GetState()
    {
        if (_isAttacking)
        {
            return State.Attacking;
        }
        return _reloading ? State.Reloading : State.Idle;
    }

    public void Reset()
    {
        _reloading = false;
        StopAttack();
    }

    public void StopActionAfterDelay(float delay)
    {
        DOVirtual.DelayedCall(delay, StopAttack);
    }

    /// <summary>The weapon takes up its action again: unless it is attacking already, it attacks.</summary>
    public void ResumeAction()
    {
        if (!_isAttacking && Time.time >= _attackCooldownUntil)
        {
            StartAttack();
        }
    }

    /// <summary>Starts the action of the state: attacking attacks, reloading reloads.</summary>
    public void ActionStart(State state)
    {
        if (state == State.Attacking)
        {
            if (Time.time >= _attackCooldownUntil)
            {
                StartAttack();
            }
        }
        else if (state == State.Reloading)
        {
            Reload();
        }
    }

    /// <summary>Stops attacking; with hide set the weapon is also put away.</summary>
    public void StopAction(bool hide)
    {
        StopAttack();
        if (hide)
        {
            Idle();
        }
    }

    public virtual void DrawGizmosSelected()
    {
        OnDrawGizmosSelected();
    }
}
