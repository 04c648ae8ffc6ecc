/*
 * Marker component whose only data is a radius used by OnDrawGizmos when drawing in the Scene
 * view.
 */
using UnityEngine;

public class AirstrikePosition : MonoBehaviour
{
    public float gizmoRadius = 1;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, gizmoRadius);
    }
}
