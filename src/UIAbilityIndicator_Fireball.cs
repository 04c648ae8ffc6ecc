/*
 * Toggles the fireball indicator holder and turns the mouse-look value into a colour. GetColor
 * samples colorGradient at one minus mouseLookY.xValueDelta, so a delta of 0.25 samples the
 * gradient at 0.75.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIAbilityIndicator_Fireball : MonoBehaviour
{
	public MouseLook mouseLookY;

	public Transform attitudeIndicatorSprite;

	public const float ATTITUDE_INDICATOR_SPRITE_HEIGHT = 13.5f;

	public GameObject holder;

	public bool _isActive;

	public SpriteRenderer[] spriteRenderers;

	public Gradient colorGradient;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetIndicatorUI(bool active)
	{
		// _isActive always mirrors the holder's active state after this call.
		this._isActive = active;
		this.holder.SetActive(this._isActive);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Color GetColor()
	{
		float t = 1f - this.mouseLookY.xValueDelta;
		return this.colorGradient.Evaluate(t);
	}
}
