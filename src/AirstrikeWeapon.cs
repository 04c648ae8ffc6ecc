/*
 * EnemyWeapon subclass whose attack runs as a coroutine. AttackRoutine is the iterator,
 * _attackRoutine can hold its handle, StartAttack and StopAttack bound the attack, and
 * SpawnAirstrikeBomb takes one position. Its tuning fields are a count of non-player strikes, a
 * delay, a layer mask and a check distance. It reaches an AirstrikeManager through the Manager
 * property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirstrikeWeapon : EnemyWeapon
{
    /// <summary>
    /// Field initializers such as 4 only set the defaults for a newly added component; the values
    /// serialized in the scene or prefab take precedence.
    /// </summary>
    public int numNonPlayerAirstrikes = 4;
    public float airstrikeDelay = 4;
    /// <summary>
    /// A LayerMask is a bit field with bit n for layer n, so selecting layers 8 and 9 gives 256 +
    /// 512 = 768.
    /// </summary>
    public LayerMask playerStrikeLayerMask;
    public GameObject prefab;

    public AirstrikeManager _manager = null;
    /// <summary>
    /// A const, so 30 is fixed at compile time and cannot be tuned in the inspector.
    /// </summary>
    public const float PLAYER_STRIKE_UNDER_CHECK_DIST = 30.0f;

    public AirstrikeManager Manager
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            if (_manager == null)
            {
                _manager = FindObjectOfType<AirstrikeManager>();
            }
            return _manager;
        }
    }

    /// <summary>
    /// A Coroutine is the handle StartCoroutine returns and StopCoroutine accepts. Unity also stops
    /// coroutines when their GameObject is deactivated.
    /// </summary>
    public Coroutine _attackRoutine;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void WeaponStart()
    {
        _manager = Manager;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void WeaponUpdate()
    {
        // The strikes run in AttackRoutine; meanwhile a tracking weapon turns to its owner's target.
        if (trackTarget && Owner != null)
        {
            TrackTarget(Owner.attackTarget);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void StartAttack()
    {
        base.StartAttack();
        if (_attackRoutine != null)
        {
            StopCoroutine(_attackRoutine);
        }
        _attackRoutine = StartCoroutine(AttackRoutine());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator AttackRoutine()
    {
        // The strikes are marked now and land after the delay: one on the ground under the player
        // (or at the player, with no ground within the check distance), the others at the
        // manager's viable positions around.
        var targets = new List<Vector3>();
        Vector3 playerPosition = global::Player.instance.transform.position;
        if (Physics.Raycast(playerPosition, Vector3.down, out RaycastHit ground, PLAYER_STRIKE_UNDER_CHECK_DIST, playerStrikeLayerMask))
        {
            playerPosition = ground.point;
        }
        targets.Add(playerPosition);
        if (Manager != null)
        {
            targets.AddRange(Manager.GetViablePositions(numNonPlayerAirstrikes));
        }

        yield return new WaitForSeconds(airstrikeDelay);

        foreach (Vector3 target in targets)
        {
            SpawnAirstrikeBomb(target);
        }
        _attackRoutine = null;
        StopAttack();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SpawnAirstrikeBomb(Vector3 position)
    {
        ProjectileBase.CreateProjectile(prefab, position, Vector3.down, null);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void StopAttack()
    {
        base.StopAttack();
        if (_attackRoutine != null)
        {
            StopCoroutine(_attackRoutine);
            _attackRoutine = null;
        }
    }
}
