/*
 * The parent of a prism light: offsetX is the x at which the credits place it.
 */
using UnityEngine;

public class PrismLightHolder : MonoBehaviour
{
    public float offsetX;
}
