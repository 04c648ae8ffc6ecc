/*
 * Turns this object to face a target every frame, in edit mode as well as play mode, and does
 * nothing while no target is set.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour
{
    public GameObject target;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { UpdateLook(); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLook()
    {
        if (target == null) { return; }
        transform.LookAt(target.transform);
    }
}
