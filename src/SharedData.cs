/*
 * Data shared between scenes: the level the menus and the level scene are talking about.
 */
using UnityEngine;

public class SharedData : MonoBehaviour
{
    public static SharedData instance;

    public ScriptableObject sharedLevel;

    private void Awake()
    {
        instance = this;
    }
}
