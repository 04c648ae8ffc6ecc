/*
 * The module that confines the camera in a confined level (it holds the confinement camera).
 */
using UnityEngine;

public class LevelModuleConfiner : MonoBehaviour
{
    static LevelModuleConfiner s_instance;

    public static LevelModuleConfiner Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<LevelModuleConfiner>();
        return s_instance;
    }
}
