using UnityEngine;
using BezierSolution;

public class ChasePath : MonoBehaviour
{
    // Point of note, in order to balance this tweak values such as:
    //
    // Speed - Affecting how fast the chaser catches up to the player (changed in the Actor Prefab under "Chase Settings")
    // Division - Affecting how fast the player is perceived to be running (Changed in CharacterRunner_")
    // AccelTime - Affecting how fast the chaser accelerates to it's max speed (Watch out, this can often result
    //                   -ing in the chaser catching up way faster than expected, Changed in the Actor Prefab under "Chase Settings")

    public BezierSpline spline;
    public bool splineIsReversed = false; // Reverses the spline direction when running
    public Transform waitPosition;     // The chaser's waiting position when player has entered the wait region
    public float waitPositionRadius = 1f; // The chaser's wait position radius, adding some variance to the wait position
    public float chasePathTime = 5f;
    public float chaseWaitTime = 5f;       // The chaser's wait time when the player has entered the wait region

    public Vector3 GetPositionAtParam(float t)
    {
        return splineIsReversed ? spline.GetPoint(1f - t) : spline.GetPoint(t);
    }

    public Vector3 GetDirectionAtParam(float t)
    {
        return splineIsReversed ? -spline.GetDirection(1f - t) : spline.GetDirection(t);
    }

    public Vector3 GetWaitPosition()
    {
        return waitPosition.position;
    }

    public bool GetIsPositionWithinWaitRadius(Vector3 pos)
    {
        return Vector3.Distance(pos, GetWaitPosition()) <= waitPositionRadius;
    }
}
