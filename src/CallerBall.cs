/*
 * A rescued party member following the player as a ball; it bursts (DieFX) when the encounter is
 * cleaned up.
 */
using UnityEngine;

public class CallerBall : BaseDamageable
{
    public ParticleSystem burstParticles;

    public override void DieFX()
    {
        if (burstParticles != null)
        {
            burstParticles.transform.SetParent(null, true);
            burstParticles.Play();
        }
    }
}
