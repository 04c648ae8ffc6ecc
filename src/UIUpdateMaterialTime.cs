/*
 * Feeds Time.time into a material's time property every frame; the material is picked in Start
 * from whichever source is assigned.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIUpdateMaterialTime : MonoBehaviour
{
    public Image img;
    public RawImage rawImg;
    public Renderer meshRenderer;
    public string timeShaderID = "_time";
    public int _timeShaderID;
    public Material _mat;

    public void Start()
    {
        _timeShaderID = Shader.PropertyToID (timeShaderID);

        if(this.img)
        { 
            this._mat = img.material; 

        }else if(this.rawImg)
        {
            this._mat = rawImg.material; 
        }

        // A mesh renderer takes precedence over either image when both are set.
        if(this.meshRenderer)
        {
            this._mat = Application.isPlaying ? meshRenderer.material : meshRenderer.sharedMaterial;
        }
    }

    public void OnValidate () 
    {
        // Reruns Start on inspector changes so the property ID and material follow edits.
        Start ();
    }

    // Update is called once per frame
    public void Update()
    {
        if(this._mat)
        {
            _mat.SetFloat (_timeShaderID, Time.time);
        }
    }
}
