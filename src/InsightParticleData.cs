/*
 * The particle look of an actor's insight shine: the material its particles draw with.
 */
using UnityEngine;

public class InsightParticleData : ScriptableObject
{
    public Material material;
}
