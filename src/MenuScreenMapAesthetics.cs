using System.Runtime.CompilerServices;
using UnityEngine;

public class MenuScreenMapAesthetics : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		LocationData locationData = (LocationData)Globals.GetData("Location_Lobby");
		bool flag = locationData == null;
		if (!flag)
		{
			GlobalScripts main = GlobalScripts.Main;
			int num;
			if (main == null)
			{
				num = 0;
			}
			else
			{
				Player player = main.player;
				num = ((player != null) ? player.CurrentMissionId : 0);
			}
			int num2 = num;
			this.SetApocalypse(num2 >= this.farthestMissionForApocalypse);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetApocalypse(bool apocalypse)
	{
		foreach (GameObject gameObject in this.hideDuringApocalypse)
		{
			gameObject.SetActive(!apocalypse);
		}
		foreach (GameObject gameObject2 in this.showDuringApocalypse)
		{
			gameObject2.SetActive(apocalypse);
		}
	}

	public GameObject[] hideDuringApocalypse;

	public GameObject[] showDuringApocalypse;

	public int farthestMissionForApocalypse;
}
