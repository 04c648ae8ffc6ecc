/*
 * A platform that breaks when the player mounts it. If a BreakableBarrel component shares its
 * object, it instead disables colliders, switches to the barrel break sound category, plays the
 * core explosion sound and dies.
 */
using System.Collections;
using UnityEngine;

public class BreakablePlatform : Breakable
{
    public const float LIFETIME = 1f;
    public bool _isDestroying;

    public void OnPlayerMount()
    {

        if (TryGetComponent<BreakableBarrel>(out _)) 
        {
            ManagedColliderEnable(enable: false);
            onBreakSFXType = Breakable.BreakSFXCategory.ExplosiveBarrel;
            if (soundPlayer != null)
            {
                soundPlayer.Play("BARREL_CONTENTS_CORE_EXPLOSION");
            }
            Die();
            return;
        }

        _isDestroying = true;
        Die();
        StartCoroutine(DestructionRoutine());
    }


    public IEnumerator DestructionRoutine()
    {
        float temp = 1f;
        yield return new WaitForSeconds(temp);
    }
}
