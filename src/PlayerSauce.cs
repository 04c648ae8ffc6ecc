/*
 * The player's "sauce" speed effect; enabled while it is on.
 */
using UnityEngine;

public class PlayerSauce : MonoBehaviour
{
    public static PlayerSauce instance;

    public void Awake() { instance = this; }
}
