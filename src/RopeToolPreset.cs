/*
 * An asset that holds a rope's width, material, wind gradient and end cap prefab.
 */
using UnityEngine;

[CreateAssetMenu]
public class RopeToolPreset : ScriptableObject {
    public float ropeWidth;
    public Material ropeMaterial;
    public Gradient ropeWindGradient;
    public GameObject endCapPrefab;
}
