/*
 * Animates the player portrait. While the player is in the air, each frame bobs playerHolder up
 * and down with a sine scaled by speed; on the ground the bob eases away. ShakePortrait kicks
 * playerShakeHolder off-centre, and from then on Update eases it back toward zero offset and a
 * 180° yaw.
 */
using UnityEngine;

public class PlayerUIPortrait : MonoBehaviour
{
    public Transform playerHolder;
    public Transform playerShakeHolder;
    public SpringVector3 playerMovementSpring;
    public SpringFloat playerRotationSpring;
    public const float ROTATION_VALUE = 180f;
    public const float ROTATION_LEAN = 1f;
    public SpringVector3 playerShakeSpring;

    public Vector3 _bobPosition = Vector3.zero;
    public Vector3 _airPosition = Vector3.zero;
    public float airMultiplier;
    public float airMax;
    public float shakeModifier;
    public bool _shakeResetsEachTime = false;

    public void Start()
    {
        // The resting position that the air bob is added to.
        _bobPosition = playerHolder.localPosition;
    }

    public void Update()
    {
        float airSpeed;

        if (Manager_Player.instance.playerInAir == true)
        {
            // Speed is divided by 1000 and clamped to 0–1; for example, 500 gives 0.5.
            airSpeed = Mathf.Clamp01(Manager_Player._velocity.magnitude / 1000f);
            // The sine runs at 20 rad/s with amplitude 16 × airSpeed × airMultiplier. Only the
            // upward side is capped, at airMax.
            _airPosition = new Vector3(0f, Mathf.Min(airMax, Mathf.Sin(Time.time * 20f) * 16f * airSpeed * airMultiplier), 0f);
        }
        else
        {
            _airPosition = Vector3.Lerp(_airPosition, Vector3.zero, Time.deltaTime * 16f);
        }

        playerHolder.localPosition = _bobPosition + _airPosition;

        //settle the shake back down
        if (_shakeResetsEachTime == true)
        {
            playerShakeHolder.localPosition = Vector3.Lerp(playerShakeHolder.localPosition, Vector3.zero, Time.deltaTime * 16f);
            playerShakeHolder.localRotation = Quaternion.Lerp(playerShakeHolder.localRotation, Quaternion.Euler(0f, ROTATION_VALUE, 0f), Time.deltaTime * 16f);
        }
    }

    public void ShakePortrait(Vector3 direction, float amount)
    {
        // Once set, this flag stays true, so settling runs every frame after the first shake.
        _shakeResetsEachTime = true;

        playerShakeHolder.localPosition = new Vector3(direction.x, direction.y, 0f) * amount * shakeModifier;

        // The roll follows the horizontal direction; for example, x 0.5 with amount 10 gives 10°.
        playerShakeHolder.localRotation = Quaternion.Euler(0f, ROTATION_VALUE, direction.x * amount * 2f);
    }
}
