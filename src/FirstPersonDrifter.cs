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

    public float speed = 8f;
    public float jumpSpeed = 6f;
    public bool grounded;
    public NWControls _controls;

    public Vector3 velocity
    {
        get { return rb ? rb.velocity : _velocity; }
        set { if (rb) rb.velocity = value; else _velocity = value; }
    }

    public void Awake()
    {
        _controls = new NWControls();
        _controls.Gameplay.Enable();
    }

    /// <summary>
    /// The Move input walks the body along its own facing on the ground; Jump leaves the ground.
    /// Forces are added on top, gravity pulls off the ground, and the player's mode follows being grounded or
    /// airborne.
    /// </summary>
    public void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        Vector3 v = velocity + _forces;
        _forces = Vector3.zero;
        if (grounded && _controls != null)
        {
            Vector2 move = _controls.Gameplay.Move.ReadValue<Vector2>();
            Vector3 walk = transform.right * move.x + transform.forward * move.y;
            v.x = walk.x * speed;
            v.z = walk.z * speed;
            if (_controls.Gameplay.Jump.IsPressed())
                v.y = jumpSpeed;
        }
        if (!grounded)
            v.y += gravity * dt;
        if (controller)
        {
            controller.Move(v * dt);
            grounded = controller.isGrounded;
            if (grounded && v.y < 0f)
                v.y = 0f;
        }
        else
        {
            transform.position += v * dt;
        }
        velocity = v;

        MechController mech = GetComponent<MechController>();
        if (mech != null && (mech.currentMode == PlayerMode.HUMAN_GROUNDED || mech.currentMode == PlayerMode.HUMAN_AIRBORNE))
            mech.currentMode = grounded ? PlayerMode.HUMAN_GROUNDED : PlayerMode.HUMAN_AIRBORNE;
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
