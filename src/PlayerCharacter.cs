/*
 * A playable character: which kind it is (the wireframe form changes the menu's effects),
 * whether the player controls it, its pause and movement input, the cover it attaches to, the
 * camera target it moves with, and the event raised when the player's character connects.
 */
using System;
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{
    public enum PlayerCharacterType
    {
        Default,
        Wireframe,
    }

    public static event Action OnPlayerConnect;

    public PlayerCharacterType _characterType;
    public bool IsPlayer = true;

    public PlayerCharacterType GetPlayerCharacterType()
    {
        return _characterType;
    }

    public bool _paused;
    public Vector2 _movement;
    public ModuleAttachFackCover _moduleAttachFackCover;

    public void SetPaused(bool paused) => _paused = paused;
    public void SetMovement(Vector2 movement) => _movement = movement;

    // Switches the character to the given kind, turned to the given heading.
    public void SelectCharacter(PlayerCharacterType type, float yaw)
    {
        _characterType = type;
        transform.rotation = Quaternion.Euler(0f, yaw, 0f);
    }

    public ModuleAttachFackCover GetModuleAttachFackCover()
    {
        if (_moduleAttachFackCover == null)
            _moduleAttachFackCover = GetComponentInChildren<ModuleAttachFackCover>() ?? gameObject.AddComponent<ModuleAttachFackCover>();
        return _moduleAttachFackCover;
    }

    public FreeRoamCameraTarget GetFreeRoamCameraTarget() => GetComponentInParent<FreeRoamCameraTarget>();

    // The body projectiles hit, ignore and push; the point homing shots aim at.
    public CapsuleCollider capsuleCollider => GetComponent<CapsuleCollider>();
    public CharacterController characterController => GetComponent<CharacterController>();
    public PlayerController controller => GetComponent<PlayerController>();
    public Transform bulletAimPoint;
    public Transform GetScaleTransform() => transform;

    // The checkpoint a resurrection portal set, and the serial of the life it belongs to.
    public Vector3 checkpointPosition;
    public Vector3 checkpointRotation;
    public int checkPointSerial;
    public int serialno;
    public bool checkpointDone;
    public string checkpointLevel;

    // A hit on the character takes its damage from the player's health; in a level the hit goes to
    // the player's MechController, from where the damage came.
    public void Damage(Damage damage)
    {
        if (Player.instance != null)
            Player.instance.health -= damage._damage;
        if (RM.mechController != null)
            RM.mechController.OnHit(damage._damage, damage._point);
    }

    // A push from a blast: the velocity it gives (added to, or replacing, the push under way) moves
    // the character each frame and dies away.
    public const float PUSHBACK_DRAG = 40f;
    public Vector3 _pushbackVelocity;

    public void Pushback(Vector3 force, bool additive)
    {
        _pushbackVelocity = additive ? _pushbackVelocity + force : force;
    }

    public void Update()
    {
        if (_pushbackVelocity == Vector3.zero)
            return;
        Vector3 step = _pushbackVelocity * Time.deltaTime;
        if (characterController != null) characterController.Move(step);
        else transform.position += step;
        _pushbackVelocity = Vector3.MoveTowards(_pushbackVelocity, Vector3.zero, PUSHBACK_DRAG * Time.deltaTime);
    }

    public void Start()
    {
        if (IsPlayer)
            OnPlayerConnect?.Invoke();
    }
}
