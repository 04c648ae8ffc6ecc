/*
 * Trigger zone that runs one transition when the player enters: it fades the screen to a colour,
 * teleports the player to the environment index and teleport ID in its data, fades back, and may
 * add the Ant curse. The stored coroutine handle blocks a second run until the first one finishes.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnvironmentPortalTrigger : MonoBehaviour
{
	[UnityEngine.Header("Environment Portal")]
	public EnvironmentPortal.EnvironmentPortalData data;
	public Color screenFadeColor;
	public float screenFadeDurationIn;
	public float screenFadeDurationOut;

	public Coroutine _ChangeEnvironmentRoutine;

	public void OnTriggerEnter(Collider other)
	{
		PlayerCharacter component = other.GetComponent<PlayerCharacter>();
		// While a routine is running the handle stays set, so entries during a transition are
		// ignored.
		if (component != null && component.IsPlayer && _ChangeEnvironmentRoutine == null)
		{
			_ChangeEnvironmentRoutine = StartCoroutine(ChangeEnvironmentRoutine());
		}
	}

	public IEnumerator ChangeEnvironmentRoutine()
	{
		bool fadeComplete = false;
		CameraFadeManager.instance.RegisterFadeCompleteCallback(delegate
		{
			fadeComplete = true;
		});
		CameraFadeManager.instance.StartFadingToColor(screenFadeColor, screenFadeDurationIn);
		// The fade callback sets the local flag, and the loop checks it once per frame.
		while (!fadeComplete)
		{
			yield return null;
		}
		GameController.Instance.TeleportPlayerToTeleportTrigger(data.environmentIndex, Vector3.zero, data.teleportID);
		CameraFadeManager.instance.StartFadingToClear(screenFadeDurationOut);
		if (data.curseOnTeleport)
		{
			Player.instance.AddCurse(Player.CurseType.Ant);
		}
		// Clearing the handle lets a later entry start the transition again.
		_ChangeEnvironmentRoutine = null;
		yield break;
	}
}
