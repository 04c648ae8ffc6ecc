/*
 * Material helpers for renderers: UpdateMaterials puts one material in every material slot of a
 * renderer.
 */
using UnityEngine;

public static class MeshRendererHelper
{
	public static void UpdateMaterials(Renderer renderer, Material material)
	{
		Material[] materials = renderer.sharedMaterials;
		for (int i = 0; i < materials.Length; i++)
		{
			materials[i] = material;
		}
		renderer.sharedMaterials = materials;
	}
}
