/*
 * The owner of the player's projectiles while any can be fired.
 */
using UnityEngine;

public class PlayerProjectilesController : MonoBehaviour
{
    public static PlayerProjectilesController instance;

    public void Awake()
    {
        instance = this;
    }
}
