/*
 * Scene singleton layering the music: each pushed layer brings in the next music layer's source,
 * each pop takes the top one out.
 */
using UnityEngine;

public class MusicDirector : MonoBehaviour
{
    public static MusicDirector instance;

    public AudioSource[] layers;
    public int activeLayers;

    public void Awake()
    {
        instance = this;
    }

    public void PushLayer()
    {
        activeLayers++;
        UpdateLayers();
    }

    public void PopLayer()
    {
        activeLayers = Mathf.Max(0, activeLayers - 1);
        UpdateLayers();
    }

    public void UpdateLayers()
    {
        for (int i = 0; i < layers.Length; i++)
        {
            if (layers[i] != null)
                layers[i].volume = i < activeLayers ? 1f : 0f;
        }
    }
}
