/*
 * The player's movement settings as other code reads them: the gravity the player falls with.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;
    public float playerGravity = 30f;

    public void Awake()
    {
        instance = this;
    }
}
