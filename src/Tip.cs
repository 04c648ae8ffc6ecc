/*
 * A tip with an ID, text and conditions. Evaluate is true only when every condition holds, so an
 * empty condition array yields true.
 */
using System;
using UnityEngine;

[Serializable]
public class Tip
{
	[Tooltip("Make sure every tip has a unique ID in CAPS that starts with TIP_ID_")]
	public string tipID;

	[Tooltip("This is what the tip will say")]
	public string tipText;

	public TipCondition[] tipConditions;

	public bool Evaluate()
	{
		for (int i = tipConditions.Length - 1; i >= 0; i--)
		{
			if (!tipConditions[i].Evaluate())
			{
				return false;
			}
		}
		return true;
	}
}
