/*
 * Placed in a level's scene: tells which entry of the selected level set the scene plays.
 */
using UnityEngine;

public class LevelRefs : MonoBehaviour
{
	public static LevelRefs instance;

	public int levelID;

	private void Awake()
	{
		instance = this;
	}
}
