/*
 * A UI element's transition in, with the delay before it starts.
 */
using UnityEngine;

public class UITransitionBase : MonoBehaviour
{
    public float inDelay;
}
