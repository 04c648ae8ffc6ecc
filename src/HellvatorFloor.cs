/*
 * Writes the floor number on a text label at start.
 */
using TMPro;
using UnityEngine;

public class HellvatorFloor : MonoBehaviour
{
	public TextMeshPro text;

	public void Start()
	{
		// In the last environment the number is 53 plus the hell levels beaten, so 4 beaten shows
		// FLOOR 57; elsewhere index 0 shows FLOOR 1.
		if (Singleton<GameController>.Instance.environmentIndex == Singleton<GameController>.Instance.environments.Length - 1)
		{
			text.text = "FLOOR " + (53 + StatsManager.instance.GetStatInt(Stat.NumHellRandomLevelsBeat));
		}
		else
		{
			text.text = "FLOOR " + (Singleton<GameController>.Instance.environmentIndex + 1).ToString();
		}
	}
}
