/*
 * Mirrors the source image's color onto the destination image and text every frame and whenever
 * the inspector changes, so both follow any color animation on the source.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class UICopyImage : MonoBehaviour
{
    public Image imageSource;
    public Image imageDestination;
    public TextMeshProUGUI textDestination;

    // Start is called before the first frame update
    public void Start()
    {


    }

    // Update is called once per frame
    public void LateUpdate()
    {
        CopyTextAndImageColor();
    }

    public void CopyTextAndImageColor () 
    {
       // Each copy is skipped when its source or destination is unassigned.
       if(imageSource && imageDestination){ imageDestination.color = imageSource.color; }
       if(textDestination && imageSource){ textDestination.color = imageSource.color; }
    }

    // Makes the given image the source whose color is mirrored.
    public void CopyImage (ref Image image) 
    {
        imageSource = image;
        CopyTextAndImageColor();
    }

    public void OnValidate () 
    {
        CopyTextAndImageColor();
    }
}
