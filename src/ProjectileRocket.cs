/*
 * A rocket projectile that can ignore a bomb hit, and that spawns the trash-rocket explosion
 * prefab at its position as its death effect.
 */
using UnityEngine;

public class ProjectileRocket : ProjectileBase
{
    public bool immuneFromBombHits = false;

    public override void OnHitBomb(Vector3 hitDirection, int damage) {
        if (ignoreBombHits) {
            return;
        }
        
        if (immuneFromBombHits)
        {
            // The new heading is always world yaw 180, facing along -Z, whatever the hit direction
            // was. The rocket's speed is kept.
            transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            _velocity = transform.forward * _velocity.magnitude;
            return;
        }
        base.OnHitBomb(hitDirection, damage);
    }

    public override void ExplodeFX() {
        base.ExplodeFX();
        
        var prefab = ResourceReferences.instance.trashRocketExplosion;
        var trans = transform;
        var position = trans.position;
        var go = GameObject.Instantiate(prefab, position, Quaternion.identity);

    }
}
