/*
 * Animates a relationship level bar. SetRelationshipLevel shows a level, and FillXPRoutine slides
 * the bar to a goal, fills it, then raises the level by one. SetVisible hides or shows the display
 * with waits. The fill reads the relationship screen's current actor to decide on the reward
 * archive, so that screen must exist with an actor set, and bar values are fractions from 0 to 1
 * applied as horizontal scale.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MenuCharacterRelationshipLevelDisplay : MonoBehaviour
{
	public CanvasGroup levelDisplayCanvasGroup;

	public Transform fillScaler;

	public Image fillGraphic;

	public Transform levelTextHolder;

	public TextMeshProUGUI levelText;

	public float timeXPFill = 0.5f;

	public float timeVisible = 0.5f;

	public float timeAfterXPFill = 0.5f;

	public float timeAfterLevelUp = 0.5f;

	public TorvaBexEasing.EaseType xpFillEase = TorvaBexEasing.EaseType.inOutCubic;

	public int _currentLevel = -1;

	public UIAnimatorHelper levelUpAnimationHelper;

	/// <summary>
	/// Stores one less than the level shown: SetRelationshipLevel(3) leaves 2, and a later fill
	/// shows 4 through _currentLevel + 2.
	/// </summary>
	public void SetRelationshipLevel(int level, bool animate)
	{
		_currentLevel = level - 1;
		if (animate)
		{
			levelUpAnimationHelper.PlayHideShowBlips();
		}
		levelText.text = level.ToString();
	}

	/// <summary>
	/// Values outside 0 to 1 are clamped, so 1.3 draws a full bar.
	/// </summary>
	public void SetXPBarValue(float value)
	{
		fillScaler.localScale = new Vector3(Mathf.Clamp(value, 0f, 1f), 1f, 1f);
	}

	public void SetAlpha(float alpha)
	{
		levelDisplayCanvasGroup.alpha = alpha;
	}

	public void SetFillGraphicColor(Color c)
	{
		fillGraphic.color = c;
	}

	/// <summary>
	/// Deactivates first. When showing, it reactivates and waits about 0.67 s if animated. When
	/// hiding with animation, it waits 0.5 + timeXPFill + timeAfterXPFill, 1.5 s with the defaults,
	/// then deactivates again.
	/// </summary>
	public IEnumerator SetVisible(bool visible, bool animate)
	{
		HideDisplay();
		if (visible)
		{
			base.gameObject.SetActive(value: true);
			if (animate)
			{
				yield return new WaitForSecondsRealtime(0.66666657f);
			}
			yield break;
		}
		if (animate)
		{
			yield return new WaitForSecondsRealtime(((!animate) ? 0.1f : 0.5f) + timeXPFill + timeAfterXPFill);
		}
		HideDisplay();
	}

	public void HideDisplay()
	{
		base.gameObject.SetActive(value: false);
	}

	public IEnumerator FillXPRoutine(float startXP, float goalXP)
	{
		float elapsedTime = 0f;
		ClockStone.AudioObject audioObject = null;
		// The first phase lasts 75% of timeXPFill, 0.375 s at the default 0.5, while the eased
		// value moves the bar from startXP toward goalXP. The slide sound starts once and is
		// stopped when the phase ends.
		while ((double)elapsedTime < (double)this.timeXPFill * 0.75)
		{
			float t = TorvaBexEasing.easelib.f[xpFillEase.ToString()](elapsedTime, this.timeXPFill, 0f, 1f, 0.2f);
			SetXPBarValue(Mathf.Lerp(startXP, goalXP, t));
			if (audioObject == null)
			{
				audioObject = TorvaBexEventMgr.instance.RaisePlayUISound("xpbar_slide_start_stop");
			}
			yield return new WaitForEndOfFrame();
			elapsedTime += TorvaBexTime.deltaTimeClamped;
		}
		if (audioObject != null)
		{
			audioObject.Stop();
		}
		TorvaBexEventMgr.instance.RaisePlayUISound("xpbar_asset_setup");
		yield return new WaitForSecondsRealtime(0.16666669f);
		SetFillGraphicColor(Color.white);
		// The fill sound's volume comes from the cubic ease evaluated at its end point.
		float fillVolume = TorvaBexEasing.easelib.f["cubicEaseInOut"](1f, 1f, 0f, 1f, 0f);
		TorvaBexEventMgr.instance.RaisePlayUISound("xpbar_fill", 1, deferred: false, null, 0f, fillVolume, 0f, fillVolume);
		// The second phase runs until about 1 s of total elapsed time. It eases from goalXP to a
		// full bar, with the curve shifted by 0.75 s.
		while (!(elapsedTime > 1f))
		{
			float t2 = TorvaBexEasing.easelib.f[xpFillEase.ToString()](elapsedTime - 0.75f, this.timeXPFill, 0f, 1f, 0.2f);
			SetXPBarValue(Mathf.Lerp(goalXP, 1f, t2));
			yield return new WaitForEndOfFrame();
			elapsedTime += TorvaBexTime.deltaTimeClamped;
		}
		SetFillGraphicColor(new Color(0.14117648f, 0.14117648f, 0.14117648f));
		MenuCharacterRelationship relationshipMenu = FindAnyObjectByType<MenuCharacterRelationship>();
		// The reward archive shows only when the saved level has reached the level about to be
		// displayed. With _currentLevel at 2, that needs a saved level of 4 or more.
		if (TorvaBexSaveManager.current.GetActorLevel(relationshipMenu._currentActor.actorID) < _currentLevel + 2)
		{
			relationshipMenu.rewardArchive.gameObject.SetActive(value: false);
		}
		else
		{
			relationshipMenu.rewardArchive.gameObject.SetActive(value: true);
			relationshipMenu.rewardArchive.SetRewardPanel(_currentLevel);
		}
		levelUpAnimationHelper.PlayShowBlips();
		SetXPBarValue(0f);
		// The bar resets to empty, and the level rises by one from the level SetRelationshipLevel
		// last showed.
		SetRelationshipLevel(_currentLevel + 2, animate: true);
		TorvaBexEventMgr.instance.RaisePlayUISound("level_up_01");
		yield return new WaitForSecondsRealtime(1f);
	}
}
