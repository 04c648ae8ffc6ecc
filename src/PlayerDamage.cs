/*
 * Damage to the player; the item test deals a killing blow.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{
    public static PlayerDamage instance;

    public void Awake() { instance = this; }

    public void TakeDamageItemTest()
    {
        if (Player.instance != null) Player.instance.health = 0f;
    }
}
