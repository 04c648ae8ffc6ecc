using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class TipDatabase : ScriptableObject
{
	public Tip[] tips;

	public List<Tip> GetActiveTips(bool randomOrder)
	{
		List<Tip> list = new List<Tip>();
		for (int num = tips.Length - 1; num >= 0; num--)
		{
			if (tips[num].Evaluate())
			{
				list.Add(tips[num]);
			}
		}
		if (randomOrder)
		{
			list.Shuffle();
		}
		return list;
	}
}
