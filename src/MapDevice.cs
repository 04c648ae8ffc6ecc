/*
 * A device on the map that a beam can hack.
 */
using UnityEngine;

public class MapDevice : MonoBehaviour
{
    public bool hacked;

    public void Hack()
    {
        hacked = true;
    }
}
