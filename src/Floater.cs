/*
 * Bobs the object up and down around its Start position with a sine wave of the given amplitude
 * and frequency in cycles per second, and spins it about its own y axis at degreesPerSecond.
 */
using UnityEngine;

public class Floater : MonoBehaviour
{
     public float degreesPerSecond;
     public float amplitude;
     public float frequency;
     public Vector3 posOffset = new Vector3();
     public Vector3 tempPos = new Vector3();
    
     public void Start()
     {
          posOffset = transform.position;
     }
 
     public void Update()
     {
          tempPos = posOffset;
     
          tempPos.y += Mathf.Sin(Time.fixedTime * (frequency * Mathf.PI * 2)) * amplitude;
     
          transform.position = tempPos;
          transform.Rotate(new Vector3 (0f, Time.deltaTime * degreesPerSecond, 0f));
     }
}
