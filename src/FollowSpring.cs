/*
 * Makes this object trail another transform through a SpringVector3, optionally matching its
 * rotation. While the spring is not moving, it is kept at this object's own position and forward.
 * Once it moves, LateUpdate feeds it the target each frame and copies the spring's pose back,
 * after other scripts have moved the target.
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

        transform.position = spring.transform.position;

        if (followRotation)
        {
            transform.rotation = spring.transform.rotation;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMaxSpringDistanceOverride(float newOverride)
    {
        SPRING_MAX_DISTANCE_OVERRIDE = newOverride;
    }
}
