/*
 * On-screen controls (touch buttons), shown or hidden.
 */
using UnityEngine;

/// <summary>
/// Finds the first scene instance on demand, caches it, and shows or hides the assigned controls
/// object through it.
/// </summary>
public class ScreenControlInput : MonoBehaviour
{
    static ScreenControlInput s_instance;
    public GameObject _controls;

    public static ScreenControlInput Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<ScreenControlInput>();
        return s_instance;
    }

    public void ShowControls(bool show)
    {
        // With no controls assigned, calls do nothing.
        if (_controls != null)
            _controls.SetActive(show);
    }
}
