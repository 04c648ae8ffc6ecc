/*
 * Scene transition of the front end: loads a scene for a caller, naming the event that asked for
 * it; with isOnSceneDelay the load waits for the next frame, after the caller's own work.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CluTransition
{
	public bool isOnSceneDelay;
	public string lastEvent;

	public void LoadScene(string sceneName, MonoBehaviour host, Component caller, string eventName)
	{
		lastEvent = eventName;
		if (isOnSceneDelay && host != null)
			host.StartCoroutine(LoadNextFrame(sceneName));
		else
			SceneManager.LoadScene(sceneName);
	}

	static IEnumerator LoadNextFrame(string sceneName)
	{
		yield return null;
		SceneManager.LoadScene(sceneName);
	}
}
