/*
 * Wraps one foliage prop's LOD group and renderers, so a controller can toggle it, push a shared
 * material property block, rewrite LOD switch heights and turn shadows off.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class FoliageItem : MonoBehaviour
{
     public static Texture m_gizmoTex;

     [Header("Properties")]
     public LODGroup m_LodGroup;
     public MeshRenderer[] m_Renderers;
     
     [Header("Nintendo Switch")]
     public bool removeOnBuild;
     public bool forceDisableShadowCasting;

     public LODGroup LODGroup { get => m_LodGroup; set => m_LodGroup = value; }
     public MeshRenderer[] Renderers { get => m_Renderers; set => m_Renderers = value; }

     public void Awake()
     {
     }
     
     public void Enabled(bool isEnabled)
     {
          m_LodGroup.enabled = isEnabled;
     }

     public void SetMaterialProperties(MaterialPropertyBlock block)
     {
          foreach (MeshRenderer r in m_Renderers)
          {
               r.SetPropertyBlock(block);
          }
     }

     /// <summary>
     /// Overwrites the transition heights of the first transitionValues.Length LOD levels in order
     /// and keeps the rest. The array must not be longer than the group's LOD count.
     /// </summary>
     public void SetLODTransition(float[] transitionValues)
     {
          LODGroup group = m_LodGroup;

          LOD[] newLODArray = group.GetLODs();

          for (int i = 0; i < transitionValues.Length; i++)
          {
               newLODArray[i].screenRelativeTransitionHeight = transitionValues[i];
          }
          group.SetLODs(newLODArray);
          group.RecalculateBounds();
     }
     
     public void SetShadowCasting(bool value)
     {
          for (int j = 0; j < m_Renderers.Length; j++)
          {
               // forceDisableShadowCasting only blocks turning shadows on; SetShadowCasting(false)
               // still switches every renderer off.
               if (value == true && forceDisableShadowCasting == true)
                    continue;

               m_Renderers[j].shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off;
          }
     }
}
