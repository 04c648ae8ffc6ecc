/*
 * Asset of culling distances for enemies, projectiles and each of layers 25 to 31, plus a flag for
 * LOD bias. The Range attributes cap values only in the Inspector; code that assigns these fields
 * directly is not clamped.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DistanceCullingConfig", menuName = "Distance Culling/New Distance Culling Config")]
public class DistanceCullingConfig : ScriptableObject
{
    [Range(0.0f, 800.0f)]
    [SerializeField] public float enemyCullingDistance;
    [Range(0.0f, 500.0f)]
    [SerializeField] public float projectileCullingDistance;
    /// <summary>
    /// The caps rise with the layer number, from 100 at layer 25 to 1200 at layer 31.
    /// </summary>
    [Range(0.0f, 100.0f)]
    [SerializeField] public float layer25CullingDistance;
    [Range(0.0f, 200.0f)]
    [SerializeField] public float layer26CullingDistance;
    [Range(0.0f, 300.0f)]
    [SerializeField] public float layer27CullingDistance;
    [Range(0.0f, 500.0f)]
    [SerializeField] public float layer28CullingDistance;
    [Range(0.0f, 800.0f)]
    [SerializeField] public float layer29CullingDistance;
    [Range(0.0f, 900.0f)]
    [SerializeField] public float layer30CullingDistance;
    [Range(0.0f, 1200.0f)]
    [SerializeField] public float layer31CullingDistance;
    [SerializeField] public bool useLodBias;
}
