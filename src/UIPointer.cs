/*
 * The on-screen pointer of the player's UI.
 */
using UnityEngine;

public class UIPointer : MonoBehaviour
{
}
