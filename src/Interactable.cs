using UnityEngine;

public class Interactable : MonoBehaviour
{
	// The map item this interactable stands for.
	public string mapItemDef = "";

	public void Start()
	{
	}

	public void Update()
	{
	}
}
