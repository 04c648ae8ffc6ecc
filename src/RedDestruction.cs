/*
 * An empty component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.Playables;

public class RedDestruction : MonoBehaviour
{
}
