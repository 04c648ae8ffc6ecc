/*
 * Base for enemy weapons. Subclasses hook in through WeaponStart, WeaponUpdate, StartAttack and
 * StopAttack, while this class moves the weapon holder. Start records the holder's rest position
 * and resets the spring. Each fixed tick, received through the UpdateManager subscription, runs
 * WeaponUpdate and then springs the holder toward its rest position or, during a reload, the
 * reload spot. SetVisible toggles a transparency flag and the subscription together, Reload times
 * the reload window with DOTween delayed calls, and DieRoutine fades the weapon out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class EnemyWeapon : MonoBehaviour, IManagedFixedUpdateBehaviour
{
	public enum LineOfSight
	{
		UseEnemySetting = 0,
		OverrideRequireLineOfSight = 10,
		OverrideDoesNotRequireLineOfSight = 20,
	}

	public const float DIE_TIME = 0.4f;

	public const string SFX_FIRE = "ENEMY_FIRE";

	public string weaponID;
	public EnemyBossAnimator.Animation bossAnimation;

	public Animator _weaponAnimator;

	public EnemyAnimationController _weaponAnimation;

	public int weaponDamage;

	public GameObject weaponHolder;

	public Transform reloadSpot;
	public float holdDist;
	public Vector3 holdOffset;

	public SpringVector3 weaponSpring;

	public SpringVector3 weaponRotSpring;

	public Quaternion targetRot;

	public float attackLength;
	public float reloadLength;

	public float overrideAlertDist;
	public float overrideLoseTargetDistance;

	public bool overrideLineOfSight;
	public LineOfSight lineOfSightSetting;

	public bool trackTarget;
	public Material[] mats;

	[HideInInspector]
	public bool _reloading;

	public bool _hasWeaponHolder;
	public bool _hasReloadSpot;

	protected Vector3 _holderRestPos;

	public Collider[] _collidersToIgnore;

	public bool _isAttacking;
	public bool IsAttacking => _isAttacking;

	public void Start()
	{
		if (weaponHolder != null)
		{
			_hasWeaponHolder = true;
			_holderRestPos = weaponHolder.transform.localPosition;
			weaponSpring.Reset( weaponHolder.transform.localPosition );
		}
		else _hasWeaponHolder = false;

		if (reloadSpot != null)
		{
			_hasReloadSpot = true;
			// When both a holder and a reload spot exist, this reset runs last, so the spring
			// starts from the reload spot's local position.
			weaponSpring.Reset( reloadSpot.transform.localPosition );
		}
		else _hasReloadSpot = false;

		WeaponStart();

		// Start ends in the non-attacking state, whatever WeaponStart set.
		StopAttack();
	}

	public virtual void WeaponStart() { }

	public virtual void StartAttack()
    {
        _weaponAnimator?.SetTrigger( "Attack" );
        _isAttacking = true;
    }

    public virtual void StopAttack()
    {
        _isAttacking = false;
    }

    public virtual void OnEnable()
    {
        // The subscription is skipped when no UpdateManager instance exists yet.
        if (UpdateManager.Instance != null) UpdateManager.SubscribeToFixedUpdate( this );
    }

    public virtual void OnDisable()
    {
        if (UpdateManager.Instance != null) UpdateManager.UnsubscribeFromFixedUpdate( this );
    }

    public void OnFixedUpdate( float fixedDeltaTime )
    {
        WeaponUpdate();

		if (_hasReloadSpot == true || _hasWeaponHolder == true)
		{
			// Without a holder the target falls back to this object's own local position; the
			// springs still update, but nothing is moved.
			var t2 = _hasWeaponHolder == true ? weaponHolder.transform : transform;
			var lerpToPos = _hasWeaponHolder == true ? _holderRestPos : t2.localPosition;

            // holdOffset is added to both the reload spot and the rest position. Both springs step
            // by Time.fixedDeltaTime, not by the passed argument.
            weaponSpring.target = (_reloading == true && _hasReloadSpot == true ? reloadSpot.localPosition : lerpToPos) + holdOffset;
			weaponSpring.Update( Time.fixedDeltaTime );
			weaponRotSpring.target = targetRot.eulerAngles;
			weaponRotSpring.Update( Time.fixedDeltaTime );

            if (_hasWeaponHolder == true)
            {
                weaponHolder.transform.localPosition = weaponSpring.value;
                weaponHolder.transform.localRotation = Quaternion.Euler(weaponRotSpring.value);
            }
		}
	}

	public virtual void WeaponUpdate()
	{
	}

	public void TrackTarget( Transform target )
    {
        if (target == null) return;

        var toTarget = target.position - transform.position;
        targetRot = Quaternion.LookRotation( toTarget.normalized );
        // Only the yaw is kept, so the weapon turns level toward the target whatever the height
        // difference.
        targetRot = Quaternion.Euler( 0f, targetRot.eulerAngles.y, 0f );
    }

    public virtual void SetVisible( bool visible )
    {
        if (mats.Length == 0)
        {
            // Materials are fetched once, from the first renderer under the holder or under this
            // object. Renderer.materials returns per-renderer instances, so the flag below affects
            // this weapon only.
            var renderers = _hasWeaponHolder ? weaponHolder.GetComponentsInChildren<Renderer>() : transform.GetComponentsInChildren<Renderer>();
            if (renderers.Length > 0)
                mats = renderers[0].materials;
        }

        if (mats.Length == 0 || mats[0] == null) return;

        foreach (var m in mats)
            m.SetFloat( "_IsTransparent", visible == true ? 0f : 1f );

		// Hiding also drops the fixed-update subscription, so a hidden weapon stops both its
		// spring and WeaponUpdate.
		if (visible == true)
		{
			UpdateManager.SubscribeToFixedUpdate( this );
		}
		else
		{
			UpdateManager.UnsubscribeFromFixedUpdate( this );
		}
    }

    public virtual void Idle()
	{
		SetVisible( false );
	}

    public virtual void Reload()
    {
		const float reloadStartLength = 0.4f;

		_weaponAnimator?.SetTrigger( "Reload" );
        // Example with reloadLength 1: _reloading turns true 0.4 s after the call and false again
        // at 1.4 s.
        DOVirtual.DelayedCall( reloadStartLength, () =>
        {
			_reloading = true;
            if (_hasReloadSpot == true)
                weaponSpring.target = reloadSpot.localPosition + holdOffset;
        } );

        DOVirtual.DelayedCall( reloadLength + reloadStartLength, () =>
		{
			_reloading = false;
		} );
    }

    public void OnDie()
    {
        MonoBehaviourExt.Start( DieRoutine() );
    }

    public IEnumerator DieRoutine()
    {
        _weaponAnimator?.SetTrigger( "Die" );

        var t = 0f;
        // Runs over DIE_TIME seconds of scaled time. At t = 0.2 the holder lerps halfway toward
        // Vector3.down and _Dissolve is 0.5. The last frame can push t past DIE_TIME, so the final
        // dissolve value may go above 1.
        while (t < DIE_TIME)
        {
            t += Time.deltaTime;

            if (_hasWeaponHolder == true)
                weaponHolder.transform.localPosition = Vector3.Lerp( weaponHolder.transform.localPosition, Vector3.down, t / DIE_TIME );

            foreach (var m in mats)
            {
                if (!m.HasProperty( "_Dissolve" )) continue;

                m.SetFloat( "_Dissolve", t / DIE_TIME );
            }

            yield return null;
        }
    }

    public void SetCollidersToIgnore( Collider[] newCollidersToIgnore )
    {
        _collidersToIgnore = newCollidersToIgnore;
    }

    public virtual void OnDrawGizmosSelected()
	{
		// Gizmos are drawn only when Start found a reload spot.
		if (_hasReloadSpot == true)
        {
            var pos = transform.position;

            DebugExtension.DrawPoint(reloadSpot.position, Color.yellow);
			DebugExtension.DrawArrow( pos, reloadSpot.position - pos, Color.yellow );
            if (_hasWeaponHolder == true)
            {
	            DebugExtension.DrawPoint(weaponHolder.transform.position, Color.green);
	            DebugExtension.DrawArrow(pos, weaponHolder.transform.position - pos, Color.green);
            }
            if (weaponSpring != null)
            {
                DebugExtension.DrawPoint( weaponSpring.target, Color.magenta );
                DebugExtension.DrawArrow( pos, weaponSpring.target - pos, Color.magenta );
            }
        }
    }
}
