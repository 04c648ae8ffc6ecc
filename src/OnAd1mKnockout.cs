/*
 * Scene singleton run when the player's mech is knocked out: Activate raises the scene's knockout
 * event once per knockout.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnAd1mKnockout : MonoBehaviour
{
    public static OnAd1mKnockout i;

    public UnityEvent onActivate;
    public int activations;

    public void Awake()
    {
        i = this;
    }

    public void Activate()
    {
        activations++;
        if (onActivate != null)
            onActivate.Invoke();
    }
}
