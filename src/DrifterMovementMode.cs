/*
 * Asset holding one movement type's tuning: speeds, acceleration, gravity, jump speed, and the
 * body's height and radius.
 */
using UnityEngine;

[CreateAssetMenu()]
public class DrifterMovementMode : ScriptableObject
{
    public FirstPersonDrifter.MovementType type = FirstPersonDrifter.MovementType.Walking;
    public float moveSpeed = 2.5f;
    public float moveSpeedMax = 6f;
    public float moveAcceleration = 0.4f;
    public float gravity = -14.0f;
    public float jumpSpeed = 4.5f;
    public float height = 1.7f;
    public float radius = 0.25f;
}
