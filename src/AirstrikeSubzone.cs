/*
 * Trigger box that holds AirstrikePosition markers, a flag for whether the player is inside, and
 * its own BoxCollider. Unity reports colliders crossing the box through OnTriggerEnter and
 * OnTriggerExit. ContainsPlayer and GetViablePosition answer queries about the box. OnValidate and
 * OnDrawGizmos run in the editor.
 */
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// RequireComponent adds a BoxCollider when this component is added, and blocks removing that
/// collider while this component is present.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class AirstrikeSubzone : MonoBehaviour
{
    public AirstrikePosition[] airstrikePositions;
    public bool _containsPlayer = false;
    public BoxCollider _boxCollider;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        _boxCollider = GetComponent<BoxCollider>();
        _boxCollider.isTrigger = true;
        airstrikePositions = GetComponentsInChildren<AirstrikePosition>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool ContainsPlayer()
    {
        return _containsPlayer;
    }

    /// <summary>
    /// Unity sends this only if the box is set as a trigger and at least one of the two objects has
    /// a Rigidbody.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other)
    {
        if (IsPlayer(other))
        {
            _containsPlayer = true;
        }
    }

    /// <summary>
    /// Unity does not send this when the other collider is disabled or destroyed while inside, so
    /// state set on enter may not be cleared here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnTriggerExit(Collider other)
    {
        if (IsPlayer(other))
        {
            _containsPlayer = false;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Vector3 GetViablePosition()
    {
        // One of the box's strike markers at random; a box without markers gives a random point in it.
        if (airstrikePositions.Length > 0)
        {
            return airstrikePositions[Random.Range(0, airstrikePositions.Length)].transform.position;
        }
        Bounds bounds = BCollider.bounds;
        return new Vector3(Random.Range(bounds.min.x, bounds.max.x), bounds.min.y, Random.Range(bounds.min.z, bounds.max.z));
    }

    public BoxCollider BCollider {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
            if (_boxCollider == null)
            {
                _boxCollider = GetComponent<BoxCollider>();
            }
            return _boxCollider;
        }
    }

    /// <summary>
    /// Runs in the Scene view on every editor repaint, whether or not the object is selected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(BCollider.bounds.center, BCollider.bounds.size);
    }

    /// <summary>Whether the collider is the player's: tagged Player itself or by its body.</summary>
    public static bool IsPlayer(Collider other)
    {
        return other.CompareTag(Tags.Player) || (other.attachedRigidbody != null && other.attachedRigidbody.CompareTag(Tags.Player));
    }
}
