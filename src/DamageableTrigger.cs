/*
 * Holds a collider, damageable types to exclude and an optional visibility ray with its layer
 * mask.
 */
using UnityEngine;

public class DamageableTrigger : MonoBehaviour
{
    public BaseDamageable.DamageableType[] excludeTypes;
    public Collider _collider;
    public bool _useVisibilityRay = false;
    public LayerMask visibilityLayerMask;
}
