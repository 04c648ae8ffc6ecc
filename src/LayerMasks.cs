/*
 * Named layers that read as their name where a layer name is wanted (LayerMask.GetMask) and as
 * their mask where a mask is wanted.
 */
using UnityEngine;

public struct LayerMasks
{
    public static readonly LayerMasks ENEMY = new LayerMasks("Enemy");
    public static readonly LayerMasks ENEMIES = new LayerMasks("Enemies");
    public static readonly LayerMasks ENEMIES_SOLID = new LayerMasks("EnemiesSolid");
    public static readonly LayerMasks GROUND = new LayerMasks("Ground");
    public static readonly LayerMasks WATER = new LayerMasks("Water");

    public readonly string name;

    public LayerMasks(string layerName)
    {
        name = layerName;
    }

    public static implicit operator string(LayerMasks layer) => layer.name;
    public static implicit operator int(LayerMasks layer) => LayerMask.GetMask(layer.name);
    public static implicit operator LayerMask(LayerMasks layer) => LayerMask.GetMask(layer.name);
}
