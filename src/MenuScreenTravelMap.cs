/*
 * Travel map screen: shows the level of the chosen area, and marks whether it has unread content
 * (with the insight or bookmark icon).
 */
using UnityEngine;

public class MenuScreenTravelMap : MenuScreen
{
	public static MenuScreenTravelMap instance;
	public string _shownArea;
	public GameObject _unreadIcon;
	public GameObject _insightIcon;
	public GameObject _bookmarkIcon;

	public void Awake()
	{
		instance = this;
	}

	public void ShowLevel(string areaName)
	{
		_shownArea = areaName;
		Enable();
	}

	public void SetUnread(bool useInsightIcon, bool isBookmark, bool isUnread)
	{
		if (_unreadIcon != null) _unreadIcon.SetActive(isUnread && !useInsightIcon && !isBookmark);
		if (_insightIcon != null) _insightIcon.SetActive(isUnread && useInsightIcon);
		if (_bookmarkIcon != null) _bookmarkIcon.SetActive(isUnread && isBookmark);
	}
}
