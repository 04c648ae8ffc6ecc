/*
 * An actor placed in the world, in an area, with its actor data.
 */
using UnityEngine;

public class GameActor : MonoBehaviour
{
	public ActorData actorData;
	public string areaName;
}
