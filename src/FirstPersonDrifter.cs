/*
 * The player's first-person body movement: a velocity under gravity plus pushed forces, moving the
 * body through its character controller (or its transform), with teleporting and position setting.
 * Flight modes set how much vertical control the body has in the air.
 */
using UnityEngine;

public class FirstPersonDrifter : MonoBehaviour
{
    public enum MovementType
    {
        Walking,
        Sliding,
        Flying
    }

    public Rigidbody rb;
    public CharacterController controller;

    public float gravity = -14f;
    public float defaultGravity = -14f;
    public float airVerticalMovement;
    public float defaultAirVerticalMovement;
    public float humanFlightVerticalMovement;

    public Vector3 _velocity;
    public Vector3 _forces;

    public Vector3 velocity
    {
        get { return rb ? rb.velocity : _velocity; }
        set { if (rb) rb.velocity = value; else _velocity = value; }
    }

    public void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        Vector3 v = velocity + _forces;
        _forces = Vector3.zero;
        v.y += gravity * dt;
        if (controller)
        {
            controller.Move(v * dt);
            if (controller.isGrounded && v.y < 0f)
                v.y = 0f;
        }
        else
        {
            transform.position += v * dt;
        }
        velocity = v;
    }

    public void AddForce(Vector3 force)
    {
        _forces += force;
    }

    public void ResetVerticalVelocity()
    {
        Vector3 v = velocity;
        v.y = 0f;
        velocity = v;
    }

    public void ResetForces()
    {
        _forces = Vector3.zero;
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void Teleport(Vector3 position, Quaternion rotation)
    {
        ResetForces();
        velocity = Vector3.zero;
        transform.SetPositionAndRotation(position, rotation);
    }
}
