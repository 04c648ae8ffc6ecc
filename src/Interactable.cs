using UnityEngine;

public class Interactable : MonoBehaviour
{
	public void Start()
	{
	}

	public void Update()
	{
	}
}
