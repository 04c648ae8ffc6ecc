/*
 * When an object with a Player component enters this trigger, it switches the background location.
 * It then deactivates the trigger, so it fires once.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TriggerEnterLocation : MonoBehaviour
{
    public LocationData _location;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player)
        {
            LocationBGManager.Instance.SetLocation(_location);
            gameObject.SetActive(false);
        }
    }
}
