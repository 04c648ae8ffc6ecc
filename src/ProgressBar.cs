/*
 * Drives a fill bar whose fill is the _Cutoff float on the bar renderer's material, and whose
 * showing and hiding is a Y-scale tween of barHolder. Fill values go through cutoffSpring.
 * SetBarValue either snaps the spring and writes the shader at once, or sets a spring target and
 * registers with UpdateManagerComponent. In the second case OnUpdate eases the shader value each
 * frame until the spring arrives, then unregisters. SetBarVisibility, SnapAlpha and CurrentState
 * all read or change the visibility state held in _isVisible and ease.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ProgressBar : MonoBehaviour, IManagedUpdateBehaviour
{
	public Transform barHolder;

	public Renderer barRenderer;

	public Material barMat;

	public float scaleTime;

	public TextMesh textMesh;

	public TorvaBexLocalizedText textMesh_Localized;

	public bool _isVisible;

	public SpringFloat cutoffSpring = new SpringFloat();

	public int _cutoffID = -1;

	public Coroutine ease;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Start snaps the fill to empty and forces a hide, so the tween runs even though
		// _isVisible already starts false.
		this.SetBarValue(0f, false);
		this.SetBarVisibility(false, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetBarVisibility(bool visible, bool force = false)
	{
		if (this._isVisible != visible || force)
		{
			this._isVisible = visible;
			// Stopping a running tween keeps two tweens from fighting over the scale and keeps an
			// older delegate from later setting the wrong active state.
			if (this.ease != null)
			{
				base.StopCoroutine(this.ease);
				this.ease = null;
			}
			float targetScale = (!visible) ? 0f : 1f;
			// The holder is activated first even when hiding, so the shrink can be seen; the
			// delegate then leaves it active only when the target was visible.
			this.barHolder.gameObject.SetActive(true);
			this.ease = this.barHolder.TransitionLocalScaleCoroutine(new Vector3(1f, targetScale, 1f), this.scaleTime, Easing.Quadratic.Out, delegate
			{
				barHolder.gameObject.SetActive(visible);
				ease = null;
			});
		}
	}

	public enum ProgressState
	{
		Hidden,
		Transitioning,
		Visible
	}

	/// <summary>
	/// Transitioning wins while ease is non-null; the tween's delegate and SnapAlpha are what clear
	/// it.
	/// </summary>
	public ProgressState CurrentState => this.ease != null ? ProgressState.Transitioning : (this._isVisible ? ProgressState.Visible : ProgressState.Hidden);

	// Shows (alpha above zero) or hides the bar at once, without the scale transition.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SnapAlpha(float alpha)
	{
		// Cancelling the tween here keeps its delegate from later overriding the snapped active
		// state.
		if (this.ease != null)
		{
			base.StopCoroutine(this.ease);
			this.ease = null;
		}
		this._isVisible = alpha > 0f;
		this.barHolder.localScale = new Vector3(1f, this._isVisible ? 1f : 0f, 1f);
		this.barHolder.gameObject.SetActive(this._isVisible);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateValues(float current, float max)
	{
		// A max of zero or less gives 0 instead of dividing; for example, 30 of 120 gives an
		// animated target of 0.25.
		this.SetBarValue(max > 0f ? current / max : 0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool GetVisible()
	{
		return this._isVisible;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetBarValue(float i, bool animate = true)
	{
		if (animate)
		{
			// Strength 30 replaces the 15 set in OnEnable, so after any animated call the spring
			// runs at 30 whatever the enable state.
			this.cutoffSpring.strength = 30f;
			this.cutoffSpring.SetTarget(i, false);
			UpdateManagerComponent.Add(this);
		}
		else
		{
			this.cutoffSpring.jump = i;
			this.cutoffSpring.SetTarget(i, true);
			// The id returned by Property is kept in _cutoffID, which starts at -1, and is passed
			// back on each later call; Custom.Map receives the 0..1 fill range and a -0.5..0.5
			// output range.
			this._cutoffID = this.barRenderer.material.Property("_Cutoff", this._cutoffID);
			this.barRenderer.material.SetFloat(this._cutoffID, Custom.Map(this.cutoffSpring.jump, 0f, 1f, -0.5f, 0.5f, null));
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetBarText(string newText)
	{
		this.textMesh_Localized.textPieceClear();
		this.textMesh_Localized.textPieceAdd("textMesh", newText);
		this.textMesh_Localized.Localize();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetColor(Color c)
	{
		this.barMat.color = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetParent(Transform t)
	{
		this.barHolder.SetParent(t);
		this.barHolder.localPosition = Vector3.zero;
		// The local scale is reset to one on every axis, whatever _isVisible says.
		this.barHolder.localScale = Vector3.one;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPosition(Vector3 pos)
	{
		this.barHolder.localPosition = pos;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		this.cutoffSpring.strength = 15f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		this.cutoffSpring.strength = 30f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnUpdate(float deltaTime)
	{
		this.cutoffSpring.Update(false);
		this._cutoffID = this.barRenderer.material.Property("_Cutoff", this._cutoffID);
		this.barRenderer.material.SetFloat(this._cutoffID, Custom.Map(this.cutoffSpring.jump, 0f, 1f, -0.5f, 0.5f, null));
		if (Mathf.Approximately(this.cutoffSpring.jump, this.cutoffSpring.target))
		{
			// Unregistering once the spring reaches its target stops the per-frame writes; the
			// next animated SetBarValue registers it again.
			UpdateManagerComponent.Remove(this);
		}
	}
}
