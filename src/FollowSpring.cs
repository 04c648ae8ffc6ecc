/*
 * Makes this object trail another transform through a SpringVector3, optionally matching its
 * rotation. While the spring is not moving, it is kept at this object's own position and forward.
 * Once it moves, LateUpdate feeds it the target each frame and copies the spring's pose back,
 * after other scripts have moved the target. An ObjectCoaster uses it the other way round: the
 * object is an anchor on the coaster's path and FixedUpdate draws the followed transform to it.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class FollowSpring : MonoBehaviour
{
    public Transform transformToFollow;
    public SpringVector3 spring;
    public const float SPRING_MAX_DISTANCE = 15.0f;
    public float SPRING_MAX_DISTANCE_OVERRIDE;
    public bool followRotation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // With no target assigned, the object follows itself.
        if (transformToFollow == null) { transformToFollow = transform; }

        if (followRotation && spring.rotationSpeed <= 0f)
        {
            spring.rotationSpeed = 15f;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LateUpdate()
    {
        if (!spring.moving)
        {
            spring.SetObjectPos(transform.position, transform.forward);
            return;
        }

        // An override above zero replaces the 15 unit default; zero or less falls back to the
        // default.
        float maxDistance = SPRING_MAX_DISTANCE_OVERRIDE > 0f ? SPRING_MAX_DISTANCE_OVERRIDE : SPRING_MAX_DISTANCE;

        // The target's forward is passed only when following rotation; a false return leaves this
        // object in place for the frame.
        if (!spring.Update(transformToFollow.position, maxDistance, followRotation ? transformToFollow.forward : (Vector3?)null)) { return; }

        transform.position = spring.CurrentPos;

        if (followRotation)
        {
            transform.rotation = spring.rotation;
        }
    }

    // Coaster use: each fixed step (the coaster steps it too, right after placing this anchor on its
    // path) the followed transform is drawn to this anchor by followSharpness (1 snaps; 0, the
    // default, leaves it to the spring above), its height kept unless floatY.
    public float followSharpness;
    public bool floatY;
    public bool revertRotationOnEnable = true;
    Quaternion? _enableRotation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixedUpdate()
    {
        if (followSharpness <= 0f || transformToFollow == null || transformToFollow == transform) { return; }
        Vector3 pos = Vector3.Lerp(transformToFollow.position, transform.position, followSharpness);
        if (!floatY) { pos.y = transformToFollow.position.y; }
        transformToFollow.position = pos;
    }

    // The rotation of the first enable comes back on each later one.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (_enableRotation == null) { _enableRotation = transform.rotation; }
        else if (revertRotationOnEnable) { transform.rotation = _enableRotation.Value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMaxSpringDistanceOverride(float newOverride)
    {
        SPRING_MAX_DISTANCE_OVERRIDE = newOverride;
    }
}
