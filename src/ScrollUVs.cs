/*
 * Each LateUpdate, adds uvAnimationRate times frame time to uvOffset and writes it to the named
 * texture's offset on one material of the renderer, skipping the write while the renderer is
 * disabled.
 */
using UnityEngine;

public class ScrollUVs : MonoBehaviour
{
    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";


    public Vector2 uvOffset = Vector2.zero;

    public void LateUpdate()
    {
        uvOffset += uvAnimationRate * Time.deltaTime;
        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
            
    }
}
