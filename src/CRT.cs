/*
 * The CRT screen effect on the menu camera, turned on and off through enabled.
 */
using UnityEngine;

public class CRT : MonoBehaviour
{
    static CRT s_instance;

    public static CRT Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<CRT>(true);
        return s_instance;
    }
}
