using System.Collections.Generic;
using UnityEngine;

public class TipsManager : MonoBehaviour
{
	public TipDatabase[] data;

	public List<Tip> availableTips
	{
		get
		{
			List<Tip> list = new List<Tip>();
			foreach (TipDatabase tipDatabase in data)
			{
				list.AddRange(tipDatabase.GetActiveTips(false));
			}
			return list;
		}
	}

	public List<UITipsWindow.UITip> GetTips()
	{
		return new List<UITipsWindow.UITip>();
	}
}
