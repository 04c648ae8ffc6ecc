/*
 * Asset listing tips. GetActiveTips returns those whose conditions hold, collected from last to
 * first, so the unshuffled result is in reverse array order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class TipDatabase : ScriptableObject
{
	public Tip[] tips;

	public List<Tip> GetActiveTips(bool randomOrder)
	{
		List<Tip> activeTips = new List<Tip>();
		for (int i = tips.Length - 1; i >= 0; i--)
		{
			if (tips[i].Evaluate())
			{
				activeTips.Add(tips[i]);
			}
		}
		if (randomOrder)
		{
			activeTips.Shuffle();
		}
		return activeTips;
	}
}
