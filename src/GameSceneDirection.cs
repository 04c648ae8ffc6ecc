/*
 * Scene singleton directing a level's scripted flow; told when the player dies, it raises its
 * event so the scene can react.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameSceneDirection : MonoBehaviour
{
    public static GameSceneDirection i;

    public UnityEvent onPlayerDied;

    public void Awake()
    {
        i = this;
    }

    public void OnPlayerDied()
    {
        if (onPlayerDied != null)
            onPlayerDied.Invoke();
    }
}
