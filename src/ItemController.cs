/*
 * Item controller of a run; the title screen turns off saving of item data while it shows.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
	public static ItemController Instance;
	public bool ShouldSaveData = true;

	public void Awake()
	{
		Instance = this;
	}
}
