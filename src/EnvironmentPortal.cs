/*
 * Portal object that moves the player to another environment, either in the same level or a
 * different one, as set in its data. Setup picks the exit effect and subscribes to the
 * player-connect event. Each connect switches the component on, and OnUpdate closes a same-level
 * portal set to close on connect, then switches the component off again. SetData swaps the data
 * and the renderers' materials, and DifferentLevelRoutine waits out a delay before it shows the
 * escape view.
 */
using System;
using System.Collections;
using Assets.UI;
using UnityEngine;

public class EnvironmentPortal : BaseDamageable
{
	// Entering this object will change the player's current environment to another
	[UnityEngine.Header("Environment Portal")]
	public EnvironmentPortalData data;
	public float playerTeleportRadius;
	public Collider _c;
	
	public Transform portalFX;
	public bool closeOnPlayerConnect;
	public InsightPortalFX insightPortalFX;
	public float _delayBeforeNextLevel;

	public override void Setup()
	{
		if (this.data.pType == EnvironmentPortalData.PortalType.DifferentLevelEnvironment)
		{
			// Only different-level portals get this effect; a Reaper curse swaps the Exit effect
			// for EvilExit.
			this.insightPortalFX.SetState(playerInside: false, global::Player.instance.HasCurse(global::Player.CurseType.Reaper) ? InsightPortalFX.FXType.EvilExit : InsightPortalFX.FXType.Exit);
		}
		// Removing the handler before adding it keeps a single subscription even when Setup runs
		// more than once.
		PlayerCharacter.OnPlayerConnect -= OnPlayerConnect;
		PlayerCharacter.OnPlayerConnect += OnPlayerConnect;
	}

	public void SetData(EnvironmentPortalData newData)
	{
		data = newData;
		Renderer[] renderers = GetRenderers();
		for (int i = 0; i < renderers.Length; i++)
		{
			// Every renderer takes the new actor's material2.
			MeshRendererHelper.UpdateMaterials(renderers[i], data.portalActor.material2);
		}
	}

	// A disabled portal actor hides the portal: its renderers, collider and effect.
	public void UpdateVisibilityState()
	{
		bool visible = !this.data.portalActor.disabled;
		foreach (Renderer r in GetRenderers())
		{
			r.enabled = visible;
		}
		if (_c) _c.enabled = visible;
		if (portalFX) portalFX.gameObject.SetActive(visible);
	}

	public void OnPlayerConnect()
	{
		// Unity's overloaded equality is true for a destroyed portal, which then removes its own
		// handler from the static event instead of touching the dead object.
		if (this == null)
		{
			PlayerCharacter.OnPlayerConnect -= OnPlayerConnect;
			return;
		}
		base.enabled = true;
	}

	public IEnumerator DifferentLevelRoutine()
	{
		// Counts the delay down by frame time, so a 1.5 s delay at 60 frames per second lasts
		// about 90 frames before the view is pushed.
		float timer = this._delayBeforeNextLevel;
		while (timer > 0f)
		{
			timer -= Time.deltaTime;
			yield return null;
		}
		ViewController.instance.PushViewAndWait(ViewType.Escape);
		yield break;
	}

	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		if (this.data.pType == EnvironmentPortalData.PortalType.SameLevelEnvironment && this.closeOnPlayerConnect)
		{
			this.data.portalActor.disabled = true;
			this.UpdateVisibilityState();
		}
		base.enabled = false;
	}

	[System.Serializable]
	public class EnvironmentPortalData
	{
		public enum PortalType
		{
			SameLevelEnvironment,
			DifferentLevelEnvironment
		}
		public ActorData portalActor;

		public PortalType pType;

		// Same Level
		[UnityEngine.Header("Same Level")]
		public int environmentIndex;
		public string teleportID;
		public bool curseOnTeleport;

		// Different Level
		[UnityEngine.Header("Different Level")]
		public LevelData differentLevelData;
		public float bossDelayBeforeOpenOverride;
	}
}
