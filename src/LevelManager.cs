/*
 * The level being played: holds the player's controller object for level code that aims at it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public GameObject playerController;

    public void Awake()
    {
        instance = this;
    }
}
