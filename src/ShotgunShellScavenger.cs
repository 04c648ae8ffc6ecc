/*
 * Scene singleton present in levels where the player starts with a shotgun card put into the
 * discard pile; holds that card's data.
 */
using UnityEngine;

public class ShotgunShellScavenger : MonoBehaviour
{
    public static ShotgunShellScavenger i;

    public PlayerCardData cardDataShotgun;

    public void Awake()
    {
        i = this;
    }
}
