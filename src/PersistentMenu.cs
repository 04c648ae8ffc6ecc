/*
 * Holds references to shared menu screens for other code to reach; Start and Update do nothing.
 */
using UnityEngine;

public class PersistentMenu : MonoBehaviour
{
	public MenuScreen _screenOptions;

	public MenuScreen _screenPause;

	public MenuScreen _screenStaging;

	public MenuScreen _screenResults;

	public MenuScreen _screenCustomization;

	public void Start()
	{
	}

	public void Update()
	{
	}
}
