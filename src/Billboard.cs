/*
 * Turns this object each frame to face the same way as the main camera, sharing its up direction.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{

    public void Update()
    {
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);   
    }
}
