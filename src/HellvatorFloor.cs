using TMPro;
using UnityEngine;

public class HellvatorFloor : MonoBehaviour
{
	public TextMeshPro text;

	public void Start()
	{
		if (SingletonBehaviour<GameController>.instance.environmentIndex == SingletonBehaviour<GameController>.instance.environments.Length - 1)
		{
			text.text = "FLOOR " + (53 + StatsManager.instance.GetStatInt(Stat.NumHellRandomLevelsBeat));
		}
		else
		{
			text.text = "FLOOR " + (SingletonBehaviour<GameController>.instance.environmentIndex + 1).ToString();
		}
	}
}
