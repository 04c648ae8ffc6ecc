/*
 * Drives the zipline aiming HUD. SetIndicatorUI switches the on and off children, restyles the
 * main crosshair and the range text from the two amounts and the distance, and places a second
 * crosshair at a world position when a target is available. Start captures the crosshair's
 * starting scale and the range text's font size. Every active call restores both before applying
 * its state, so the highlighted looks never compound from one call to the next.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIAbilityIndicator_Zipline : MonoBehaviour
{
	public GameObject indicatorUIHolder;

	public GameObject indicatorUIOn;

	public GameObject indicatorUIOff;

	public SpringFloat _indicatorScaleSpring = new SpringFloat();

	public Vector3 _indicatorUIHolderStartScale = default(Vector3);

	public TextMesh rangeFinder;

	public GameObject ziplineCrosshair;

	public Material m_ziplineCrosshairMat;

	public int m_ziplineColorId = -1;

	public GameObject secondZiplineCrosshair;

	public Material m_secondZiplineCrosshairMat;

	public GameObject worldPosIndicator;

	public float m_startScale;

	public float m_startFontSize;

	public readonly Vector3 _vectorOne = new Vector3(1f, 1f, 1f);

	public readonly Color _colorRed = new Color(0.960784376f, 0f, 0.215686277f);

	public readonly Color _colorGreen = new Color(0.3137255f, 0.9607843f, 0.2901961f);

	public readonly Color _colorWhite = new Color(1f, 1f, 1f, 0.5f);

	public readonly Color _colorGray = new Color(0.3137255f, 0.3137255f, 0.3137255f, 0.5f);

	public readonly string _stringRockOn = "^";

	public readonly string _stringNegInf = "<";

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		this._indicatorUIHolderStartScale = this.indicatorUIHolder.transform.localScale;
		// Only the x component is kept; all three axes are later set from it.
		this.m_startScale = this.ziplineCrosshair.transform.localScale.x;
		this.m_startFontSize = this.rangeFinder.fontSize;
		this.SetIndicatorUI(WorldManagerComponent.cardController.abilityEnabled, true, 0f, 0f, 0f, Vector3.zero);
		// After the first SetIndicatorUI call has switched parts on, Start hides the holder, both
		// crosshairs and the world marker until a later call.
		this.indicatorUIHolder.SetActive(false);
		this.ziplineCrosshair.SetActive(false);
		this.secondZiplineCrosshair.SetActive(false);
		this.worldPosIndicator.SetActive(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetIndicatorUI(bool active, bool targetAvailable, float amount, float amount2, float dist, Vector3 position)
	{
		if (active)
		{
			this.indicatorUIHolder.SetActive(true);
			this.indicatorUIOn.SetActive(true);
			this.indicatorUIOff.SetActive(false);
			this.ziplineCrosshair.SetActive(true);
			this.ziplineCrosshair.transform.localScale = new Vector3(this.m_startScale, this.m_startScale, this.m_startScale);
			this.m_ziplineCrosshairMat.color = this._colorWhite;
			// The _Color id is looked up through Property and cached in m_ziplineColorId, starting
			// from -1.
			this.m_ziplineColorId = this.m_ziplineCrosshairMat.Property("_Color", this.m_ziplineColorId);
			this.m_ziplineCrosshairMat.SetColor(this.m_ziplineColorId, this._colorWhite);
			this.rangeFinder.fontSize = (int)this.m_startFontSize;
			this.rangeFinder.color = this._colorWhite;
			// Distances of one or more show as a whole number, so 12.7 shows 12; anything below 1,
			// negatives included, shows _stringNegInf.
			if (dist >= 1f)
			{
				this.rangeFinder.text = Mathf.FloorToInt(dist).ToString();
			}
			else
			{
				this.rangeFinder.text = this._stringNegInf;
			}
			// When amount2 exceeds amount, the crosshair pulses by ±0.1 with the sine of game time
			// and turns red. The text becomes _stringRockOn in grey at 1.5 times the restored font
			// size, so a base of 40 becomes 60.
			if (amount2 > amount)
			{
				float time = Time.time;
				this.ziplineCrosshair.transform.localScale = new Vector3(this.m_startScale + Mathf.Sin(time) * 0.1f, this.m_startScale + Mathf.Sin(time) * 0.1f, this.m_startScale + Mathf.Sin(time) * 0.1f);
				this.m_ziplineCrosshairMat.color = this._colorRed;
				this.m_ziplineCrosshairMat.SetColor(this.m_ziplineColorId, this._colorRed);
				this.rangeFinder.text = this._stringRockOn;
				this.rangeFinder.fontSize = (int)((float)this.rangeFinder.fontSize * 1.5f);
				this.rangeFinder.color = this._colorGray;
			}
			else if (amount2 == amount && amount2 != 0f)
			{
				this.ziplineCrosshair.transform.localScale = new Vector3(this.m_startScale * 2f, this.m_startScale * 2f, this.m_startScale * 2f);
				this.m_ziplineCrosshairMat.color = this._colorGreen;
				this.m_ziplineCrosshairMat.SetColor(this.m_ziplineColorId, this._colorGreen);
				this.rangeFinder.color = this._colorGreen;
			}
		}
		else
		{
			// The inactive state still shows the holder, now with the off child, and clears the
			// range text.
			this.indicatorUIHolder.SetActive(true);
			this.indicatorUIOn.SetActive(false);
			this.indicatorUIOff.SetActive(true);
			this.ziplineCrosshair.SetActive(false);
			this.rangeFinder.text = string.Empty;
		}
		if (targetAvailable)
		{
			this.secondZiplineCrosshair.transform.position = position;
			// This component's own transform is placed half a unit right and up from the holder.
			base.transform.position = this.indicatorUIHolder.transform.position + new Vector3(0.5f, 0.5f, 0f);
			this.secondZiplineCrosshair.SetActive(true);
			this.secondZiplineCrosshair.transform.localScale = new Vector3(this.m_startScale, this.m_startScale, this.m_startScale);
			this.m_secondZiplineCrosshairMat.color = this._colorWhite;
			// The second material reuses m_ziplineColorId, since both look up the same _Color
			// property.
			this.m_ziplineColorId = this.m_secondZiplineCrosshairMat.Property("_Color", this.m_ziplineColorId);
			this.m_secondZiplineCrosshairMat.SetColor(this.m_ziplineColorId, this._colorWhite);
			return;
		}
		this.secondZiplineCrosshair.SetActive(false);
	}
}
