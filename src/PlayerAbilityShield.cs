/*
 * The player's shield ability: projectiles meeting it head-on (dot product below the minimum)
 * are reflected.
 */
using UnityEngine;

public class PlayerAbilityShield : MonoBehaviour
{
    public float ReflectMinDotProduct = -0.8f;

    public void OnEnable()
    {
        ReferenceHolder.Register(ReferenceHolder.Ability.ShieldAttack, this);
    }
}
