using UnityEngine;

public class BoostTrigger : MonoBehaviour
{
    public void Start()
    {
    }

    // The player passing through gets a full boost
    public void OnTriggerEnter(Collider other)
    {
        MechController mech = other.GetComponentInParent<MechController>();
        if (mech != null)
            mech.FillBoost();
    }
}
