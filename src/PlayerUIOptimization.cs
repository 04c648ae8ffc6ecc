/*
 * The HUD's start-up warm-up: StartOPData shows the objects to prewarm for a frame so their
 * materials and meshes load before play, ProcessOPData hides them again.
 */
using UnityEngine;

public class PlayerUIOptimization : MonoBehaviour
{
    public GameObject[] prewarmObjects;
    public bool _started;

    public void StartOPData()
    {
        _started = true;
        SetPrewarmActive(true);
    }

    public void ProcessOPData()
    {
        if (!_started)
            return;
        _started = false;
        SetPrewarmActive(false);
    }

    public void SetPrewarmActive(bool active)
    {
        foreach (GameObject go in prewarmObjects)
        {
            if (go != null)
                go.SetActive(active);
        }
    }
}
