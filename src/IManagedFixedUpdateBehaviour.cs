/*
 * Contract for objects that receive fixed-step updates, with the fixed delta time passed in.
 */
using UnityEngine;

public interface IManagedFixedUpdateBehaviour 
{
    public void OnFixedUpdate(float fixedDeltaTime);
}
