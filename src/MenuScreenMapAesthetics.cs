/*
 * Picks the map's normal or apocalypse look at start. When lobby location data exists, the
 * player's current mission ID is compared with farthestMissionForApocalypse, and SetApocalypse
 * hides one group of objects and shows the other.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class MenuScreenMapAesthetics : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		LocationData locationData = (LocationData)Globals.GetData("Location_Lobby");
		if (locationData != null)
		{
			GlobalScripts main = GlobalScripts.Main;
			int currentMissionId;
			// A missing GlobalScripts or player counts as mission 0.
			if (main == null)
			{
				currentMissionId = 0;
			}
			else
			{
				Player player = main.player;
				currentMissionId = ((player != null) ? player.CurrentMissionId : 0);
			}
			// A mission ID at or above the threshold selects the apocalypse look, e.g. with 30
			// mission 30 qualifies and mission 29 does not.
			this.SetApocalypse(currentMissionId >= this.farthestMissionForApocalypse);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetApocalypse(bool apocalypse)
	{
		foreach (GameObject hiddenObject in this.hideDuringApocalypse)
		{
			hiddenObject.SetActive(!apocalypse);
		}
		foreach (GameObject shownObject in this.showDuringApocalypse)
		{
			shownObject.SetActive(apocalypse);
		}
	}

	public GameObject[] hideDuringApocalypse;

	public GameObject[] showDuringApocalypse;

	public int farthestMissionForApocalypse;
}
