/*
 * Each frame after movement, reads the parent actor's playback state and hint origin to step a
 * visible amount between 0 and 1. That amount sets the orbs' shader opacity, the eye scale, the
 * ambience volume and which objects are switched on.
 */
using ClockStone;
using UnityEngine;

public class GhostHintVFX : MonoBehaviour
{
	/// <summary>
	/// Static, so it applies to every hint orb at once.
	/// </summary>
	public static bool hideHintsUntilActivated;

	public Transform holder;

	public Transform suspensionTransform;

	public Transform suspensionTransform2;

	public float _distForTeleport;

	public Vector3 _lastPosition;

	public SpringVector3 springSuspension;

	public SpringVector3 springSuspension2;

	[Range(0f, 1f)]
	public float _visibleAmount;

	public Renderer[] hintOrbRenderers;

	public MaterialPropertyBlock _propBlock;

	public int _shaderIDOpacity;

	public GameObject[] enableWhenVisible;

	public GameObject[] disableWhenVisible;

	public Transform eyeScalerTransform;

	public AudioObject _ambience;

	public const float FADE_SPEED = 4f;

	// The hint orb on a hint ghost: it fades in while its ghost runs (when hints are hidden until activated,
	// only once its origin is), hangs from two springs that trail the holder (snapping over a teleport), and its ambience
	// follows its visibility.
	public void LateUpdate()
	{
		GhostActor actor = GetComponentInParent<GhostActor>();
		GhostPlayback playback = actor != null && !actor.m_hidden ? actor.m_ghostPlayback : null;
		bool visible = playback != null && (playback.m_ghostActorState == GhostPlayback.GhostActorState.Playing || playback.m_ghostActorState == GhostPlayback.GhostActorState.PlayingStartUpAnimation)
			&& (!hideHintsUntilActivated || playback.m_ghostHintOriginVFX == null || playback.m_ghostHintOriginVFX._activated);
		// At FADE_SPEED 4, a full fade takes a quarter second, or about 0.067 per frame at 60 fps.
		_visibleAmount = Mathf.MoveTowards(_visibleAmount, visible ? 1f : 0f, FADE_SPEED * Time.deltaTime);
		if (holder != null)
		{
			// Checked before _lastPosition is updated, so a move farther than _distForTeleport in
			// one frame counts as a teleport.
			bool teleport = (holder.position - _lastPosition).magnitude > _distForTeleport;
			_lastPosition = holder.position;
			springSuspension.TargetValue = holder.position;
			// The second spring chases the first spring, so it lags one spring behind the holder.
			springSuspension2.TargetValue = springSuspension.CurrentPos;
			if (teleport)
			{
				springSuspension.ForcePosition(holder.position);
				springSuspension2.ForcePosition(holder.position);
			}
			springSuspension.Update();
			springSuspension2.Update();
			if (suspensionTransform != null)
				suspensionTransform.position = springSuspension.CurrentPos;
			if (suspensionTransform2 != null)
				suspensionTransform2.position = springSuspension2.CurrentPos;
		}
		// The property block and shader ID are made on first use and reused every frame after.
		if (_propBlock == null)
		{
			_propBlock = new MaterialPropertyBlock();
			_shaderIDOpacity = Shader.PropertyToID("_Opacity");
		}
		foreach (Renderer r in hintOrbRenderers)
		{
			if (r == null)
				continue;
			// Reading the block first keeps the renderer's other block properties when opacity is
			// set.
			r.GetPropertyBlock(_propBlock);
			_propBlock.SetFloat(_shaderIDOpacity, _visibleAmount);
			r.SetPropertyBlock(_propBlock);
		}
		// Above 0.5 the enable list is on and the disable list off; at exactly 0.5 the disable
		// list is on.
		foreach (GameObject o in enableWhenVisible)
			if (o != null) o.SetActive(_visibleAmount > 0.5f);
		foreach (GameObject o in disableWhenVisible)
			if (o != null) o.SetActive(_visibleAmount <= 0.5f);
		if (eyeScalerTransform != null)
			eyeScalerTransform.localScale = Vector3.one * _visibleAmount;
		if (_ambience != null)
			_ambience.volume = _visibleAmount;
	}
}
