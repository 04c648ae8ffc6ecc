using System.Collections.Generic;
using UnityEngine;

public class TipsManager : MonoBehaviour
{
	public TipDatabase[] data;

	public List<UITipsWindow.UITip> GetTips()
	{
		return new List<UITipsWindow.UITip>();
	}
}
