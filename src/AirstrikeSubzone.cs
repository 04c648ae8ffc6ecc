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
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool ContainsPlayer()
    {
        throw null;
    }

    /// <summary>
    /// Unity sends this only if the box is set as a trigger and at least one of the two objects has
    /// a Rigidbody.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other)
    {
        throw null;
    }

    /// <summary>
    /// Unity does not send this when the other collider is disabled or destroyed while inside, so
    /// state set on enter may not be cleared here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnTriggerExit(Collider other)
    {
        throw null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Vector3 GetViablePosition()
    {
        throw null;
    }

    public BoxCollider BCollider {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
            throw null;
        }
    }

    /// <summary>
    /// Runs in the Scene view on every editor repaint, whether or not the object is selected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDrawGizmos()
    {
        throw null;
    }
}
