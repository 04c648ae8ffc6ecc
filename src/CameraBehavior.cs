/*
 * One way a level's camera can frame the scene; says whether it is zoomed out.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour
{
    public bool zoomedOut;

    public bool IsZoomedOut()
    {
        return zoomedOut;
    }
}
