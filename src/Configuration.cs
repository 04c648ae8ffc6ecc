/*
 * Game-wide tuning values the scene sets, such as how long screen fades take.
 */
using UnityEngine;

public class Configuration : MonoBehaviour
{
    public float fadeDuration = 0.5f;
}
