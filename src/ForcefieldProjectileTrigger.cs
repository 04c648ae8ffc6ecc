/*
 * When an active, enabled, childless player projectile leaves this trigger, casts a 10-unit ray
 * along its direction against the mask. It reports the hit point, or the projectile's position
 * when the ray hits nothing, to the projectile as a forcefield hit on the given damageable.
 */
using UnityEngine;

public class ForcefieldProjectileTrigger : MonoBehaviour
{
	public LayerMask mask;
	public Collider c;
	public BaseDamageable playerProjectilesDamageable;

	public void OnTriggerExit(Collider other)
	{
		// Nothing happens while no projectile controller exists.
		if (!(PlayerProjectilesController.instance == null))
		{
			PlayerProjectile component = other.GetComponent<PlayerProjectile>();
			if (component != null && component.isActiveAndEnabled && component.children.Length == 0)
			{
				Vector3 position = component.transform.position;
				RaycastHit raycastHit;
				bool hitSomething = Physics.Raycast(position, component.GetWorldDirection(), out raycastHit, 10f, mask);
				component.OnForcefieldHit(hitSomething ? raycastHit.point : position, base.transform.position, playerProjectilesDamageable);
			}
		}
	}
}
