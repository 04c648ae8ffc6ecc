/*
 * The former UFO controller, still on some UFOs; a dying UFO keeps it enabled.
 */
using UnityEngine;

public class EnemyUFOOLD : MonoBehaviour
{
}
