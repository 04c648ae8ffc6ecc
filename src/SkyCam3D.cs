/*
 * Moves a sky camera along with the follow camera. Setup waits until a player exists, records the
 * start position and copies the follow camera's projection. FixedUpdate then offsets the sky
 * camera by the follow camera's displacement from that start, scaled by movementScale, and matches
 * its rotation.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using ClockStone;
using UnityEngine;

public class SkyCam3D : MonoBehaviour
{
	public Vector3 _startPos;
	public Camera _cam;
	public Camera _followCam;
	public float movementScale = 1;
	
	public bool _setup;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		StartCoroutine(Setup());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator Setup()
	{
		if (GameController.Instance == null)
			yield break;

		while (GameController.Instance && Player.instance == null)
		{
			yield return new WaitForFixedUpdate();
		}

		_startPos = transform.position;
		
		if (MultiSceneManager.i)
		{
			_followCam = MultiSceneManager.i.followTarget;

			_cam.projectionMatrix = _followCam.projectionMatrix;
			_cam.fieldOfView = _followCam.fieldOfView;
		}

		_setup = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FixedUpdate()
	{
		if (_setup == false)
			return;

		if (_followCam && _cam)
		{
			Vector3 diff = _followCam.transform.position - _startPos;
			// For example, a follow camera 10 units from the start with a scale of 0.1 moves the
			// sky camera 1 unit.
			diff *= movementScale;
			
			_cam.transform.position = _startPos + diff;

			_cam.transform.rotation = _followCam.transform.rotation;
		}
	}
}
