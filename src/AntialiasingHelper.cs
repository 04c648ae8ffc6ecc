/*
 * Enables the Antialiasing effect on this object and can restart it on demand; Start must have run
 * before Refresh.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class AntialiasingHelper : MonoBehaviour
{

	public Antialiasing _antialiasing;


    // Start is called before the first frame update
    public void Start ()
    {
        _antialiasing = GetComponent<Antialiasing>();
        _antialiasing.enabled = true;
    }

    public void Refresh () 
    {
        // Turning the component off and on again runs its disable and enable handling.
        _antialiasing.enabled = false;
        _antialiasing.enabled = true;
    }

}
