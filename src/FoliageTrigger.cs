/*
 * When a collider carrying a PlayerCamera enters this trigger, that camera is offered a slot in
 * the shared reflection camera list.
 */
using UnityEngine;

public class FoliageTrigger : MonoBehaviour
{
     public void OnTriggerEnter(Collider other)
     {
          PlayerCamera playerCamera = other.GetComponent<PlayerCamera>();
          
          if (!playerCamera)
               return;
          
          playerCamera.AssignReflectionCamera();
     }
}
