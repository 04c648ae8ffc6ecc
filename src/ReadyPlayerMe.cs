/*
 * The player's avatar; its arms-up effect is shown or hidden.
 */
using UnityEngine;

public class ReadyPlayerMe : MonoBehaviour
{
    static ReadyPlayerMe s_instance;
    public GameObject _armsUpVisualEffect;

    public static ReadyPlayerMe Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<ReadyPlayerMe>();
        return s_instance;
    }

    public void SetArmsUpVisualEffect(bool on)
    {
        if (_armsUpVisualEffect != null)
            _armsUpVisualEffect.SetActive(on);
    }
}
