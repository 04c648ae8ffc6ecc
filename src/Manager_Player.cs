/*
 * Scene singleton mirroring the player's state for the HUD each frame: whether the player is in
 * the air, their velocity, their maximum human health, and the death timer counting down.
 */
using UnityEngine;

public class Manager_Player : MonoBehaviour
{
    public static Manager_Player instance;
    public static Vector3 _velocity;

    public float maxHumanHealth = 1f;
    public bool playerInAir;
    public float deathTimer;

    public void Awake()
    {
        instance = this;
    }

    public void Update()
    {
        if (deathTimer > 0f)
            deathTimer = Mathf.Max(0f, deathTimer - Time.deltaTime);
        MechController mech = RM.mechController;
        if (mech == null)
            return;
        maxHumanHealth = Mathf.Max(1, mech.maxHumanHealth);
        playerInAir = mech.currentMode == PlayerMode.HUMAN_AIRBORNE || mech.currentMode == PlayerMode.MECH_AIRBORNE || mech.currentMode == PlayerMode.AD1M_AIRBORNE;
        if (mech.drifter != null)
            _velocity = mech.drifter.velocity;
    }
}
