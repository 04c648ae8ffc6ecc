/*
 * Front-end manager: owns the scene transition that front-end buttons load levels through.
 */
using UnityEngine;

public class FeMgr : MonoBehaviour
{
	public static FeMgr instance;
	public CluTransition cluTransition = new CluTransition();

	public void Awake()
	{
		instance = this;
	}
}
