/*
 * The miracle bar of the HUD, shown or hidden.
 */
using UnityEngine;

public class MiracleRig : MonoBehaviour
{
    static MiracleRig s_instance;
    public GameObject _miracleBar;

    public static MiracleRig Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<MiracleRig>();
        return s_instance;
    }

    public void SetMiracleBarDisplayOn(bool on)
    {
        if (_miracleBar != null)
            _miracleBar.SetActive(on);
    }
}
