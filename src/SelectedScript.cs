/*
 * The menu's selection icon: moves to the button that was selected last.
 */
using UnityEngine;

public class SelectedScript : MonoBehaviour
{
	public static SelectedScript instance;

	public void Awake()
	{
		instance = this;
	}

	public void UpdateSelectedIcon(Vector3 position)
	{
		transform.position = position;
	}
}
