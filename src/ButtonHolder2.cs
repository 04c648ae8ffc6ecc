/*
 * Holder of a row of preloaded menu buttons (one per mission): a button after the first can be
 * hovered or clicked only once the one before it has finished preloading.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonHolder2 : MonoBehaviour
{
	public static ButtonHolder2 instance;
	public List<bool> preloadItemsReady = new List<bool>();

	public void Awake()
	{
		instance = this;
	}
}
