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

	// The tips whose conditions hold now, as the window shows them.
	public List<UITipsWindow.UITip> GetTips()
	{
		return availableTips.ConvertAll(x => new UITipsWindow.UITip { tipText = x.tipText, _tip = x });
	}
}
