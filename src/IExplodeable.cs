/*
 * Anything an explosion pushes or sets off.
 */
using UnityEngine;

public interface IExplodeable
{
    void Explode(float force, Vector3 position, float radius, float upwardsModifier);
}
