/*
 * Screen graphics effects of gameplay; ResetEffects turns every one of them off.
 */
using UnityEngine;

public class GFXEffects_Manager : MonoBehaviour
{
    static GFXEffects_Manager s_instance;
    public GameObject[] _effects = new GameObject[0];

    public static GFXEffects_Manager Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<GFXEffects_Manager>();
        return s_instance;
    }

    public void ResetEffects()
    {
        foreach (GameObject effect in _effects)
            if (effect != null)
                effect.SetActive(false);
    }
}
