/*
 * A confinement area: while the player is inside its trigger, the confinement system holds it.
 */
using UnityEngine;

public class CapCon : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        ConfinementSystem system = FindObjectOfType<ConfinementSystem>();
        if (system != null && other.GetComponentInParent<PlayerCharacter>() != null)
            system.confinementArea = this;
    }

    public void OnTriggerExit(Collider other)
    {
        ConfinementSystem system = FindObjectOfType<ConfinementSystem>();
        if (system != null && system.confinementArea == this && other.GetComponentInParent<PlayerCharacter>() != null)
            system.confinementArea = null;
    }
}
