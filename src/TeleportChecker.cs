/*
 * Invokes onTeleportEvent whenever the camera moves more than 10 units between two consecutive
 * Updates, then stores the position for the next comparison.
 */
using UnityEngine;
using UnityEngine.Events;

public class TeleportChecker : MonoBehaviour {
    public Vector3 _lastPos;
    public const float TELEPORT_DIST_THRESHOLD = 10f ;

    public UnityEvent onTeleportEvent;

	// Update is called once per frame
	public void Update () {
		if(Vector3.Distance(GameManager.Instance.p_CameraTransform.position, _lastPos) > TELEPORT_DIST_THRESHOLD)
        {
            onTeleportEvent.Invoke();
        }


        _lastPos = GameManager.Instance.p_CameraTransform.position;
	}
}
