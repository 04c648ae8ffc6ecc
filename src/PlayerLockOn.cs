/*
 * The player's target lock-on; enabled while lock-on is allowed.
 */
using UnityEngine;

public class PlayerLockOn : MonoBehaviour
{
    public static PlayerLockOn instance;

    public void Awake() { instance = this; }
}
