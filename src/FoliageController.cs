using UnityEngine;

[ExecuteInEditMode]
public class FoliageController : MonoBehaviour
{
     public enum SurfaceType
     {
          Default,
          Grass
     }

     [Header("DEBUG")]
     public bool debug;

     [Header("DO NOT EDIT")]
     public bool slopedSurface;
     public Material defaultSurfaceMaterial;
     public Material grassSurfaceMaterial;
     public int surfaceMaterialID;

     [Header("Surface Parameters")]
     public SurfaceType surfaceType;
     public SurfaceType _currentSurfaceType;

     public MeshRenderer _baseRenderer;
     // array that holds all foliage prefabs in the group
     public FoliageItem[] _foliageItems;

     public MeshRenderer GetBaseRenderer()
     {
          return _baseRenderer;
     }

     public FoliageItem[] GetFoliageItems()
     {
          return _foliageItems;
     }

     public void SetSurface(bool isGrass)
     {
          if (isGrass)
          {
               _baseRenderer.sharedMaterial = grassSurfaceMaterial;
               return;
          }

          _baseRenderer.sharedMaterial = defaultSurfaceMaterial;
     }

     public void SetLODGroupTransitionHeight(float[] transitionValues)
     {
          for (int i = 0; i < _foliageItems.Length; i++)
          {
               _foliageItems[i].SetLODTransition(transitionValues);
          }
     }

     // Platform Options
     public void SetPlatformProperties()
     {
          for (int i = 0; i < _foliageItems.Length; i++)
          {
               _foliageItems[i].SetShadowCasting(false);
          }
     }

     public void OnDrawGizmosSelected()
     {
          if (!debug)
               return;
     }
}
