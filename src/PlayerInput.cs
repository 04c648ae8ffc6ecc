/*
 * The game's player input owner: holds the played character, passes on the breakable that a
 * raised piece of ground wants broken, drops the character to the ground when an explosion
 * catches it in a fall, and hands out the camera controller that shakes on blasts.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public static PlayerInput instance;
    public PlayerCharacter player;
    public Breakable triggerBreakOnBreakable;
    public Transform triggerBreakPosition;
    public bool _isFreefalling;

    public void Awake()
    {
        instance = this;
    }

    public void FreefallToGrounded()
    {
        _isFreefalling = false;
    }

    public CameraController GetCameraController()
    {
        return CameraController.Instance;
    }

    public void Update()
    {
        if (triggerBreakOnBreakable != null)
        {
            Vector3 at = triggerBreakPosition != null ? triggerBreakPosition.position : triggerBreakOnBreakable.transform.position;
            triggerBreakOnBreakable.OnHitManual(at, Breakable.BREAKABLE_HEALTH);
            triggerBreakOnBreakable = null;
        }
    }
}
