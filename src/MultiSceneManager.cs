/*
 * Scene singleton for levels built from several scenes: holds the camera that cameras in other
 * scenes follow.
 */
using UnityEngine;

public class MultiSceneManager : MonoBehaviour
{
    public static MultiSceneManager i;

    public Camera followTarget;

    public void Awake()
    {
        i = this;
    }
}
