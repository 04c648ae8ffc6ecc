/*
 * Box-collider zone holding its airstrike subzones and a flag for whether the player is in it.
 */
using UnityEngine;



[RequireComponent(typeof (BoxCollider))]

public class AirstrikeZone : MonoBehaviour

{

	public AirstrikeSubzone[] subzones;


	public bool _containsPlayer;
}
