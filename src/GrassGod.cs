/*
 * Creates a persistent singleton that publishes the player's body position every frame as a global
 * shader vector. The position is lowered by one unit, and the property ID comes from
 * GrassEnhancer.
 */
using System.Runtime.CompilerServices;
using eToile;
using UnityEngine;

public class GrassGod : MonoBehaviour
{
    public static GrassGod i;
    public int m_id;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SummonTheGrassGod()
    {
        GameObject godObj = new GameObject("GrassGod");
        GrassGod grassGod = godObj.AddComponent<GrassGod>();
        grassGod.Init();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Init()
    {
        i = this;
        DontDestroyOnLoad(gameObject);
        m_id = GrassEnhancer.GetGlobalID();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // When there is no player, the shader receives (0, -1, 0).
        Vector3 pos = Player.instance != null ? Player.instance._renderer.transform.position : Vector3.zero;
        pos -= Vector3.up; // Correction for feet offset
        Shader.SetGlobalVector(m_id, pos);
    }
}
