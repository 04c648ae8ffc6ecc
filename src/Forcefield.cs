/*
 * Damageable barrier that only reacts to hits. Each hit is moved out to its collider's bounds and
 * turned into a global hit shake, and when its parent enemy's forcefield is destroyed, an
 * alpha-clip value is pushed to all its renderers through one shared property block.
 */
using UnityEngine;

public class Forcefield : BaseDamageable
{
	public Renderer[] overrideRenderers;
	public Collider c;
	public MaterialPropertyBlock materialBlock = new MaterialPropertyBlock();

	// Applies the property block to every renderer of the forcefield.
	public void UpdateVisibilityState()
	{
		foreach (var r in GetRenderers())
		{
			r.SetPropertyBlock(materialBlock);
		}
	}

	public override Renderer[] GetRenderers()
	{
		// An empty override list falls back to the base renderers.
		if (overrideRenderers.Length != 0)
		{
			return overrideRenderers;
		}
		return base.GetRenderers();
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		Vector3 normalized = (hitPosition - c.bounds.center).normalized;
		Bounds bounds = c.bounds;
		// Projects the hit outward from the bounds centre: with size (4, 2, 4) and a hit straight
		// along +x, the point lands at centre + (2, 0, 0). The result is false whatever the
		// damage.
		hitPosition = bounds.center + Vector3.Scale(normalized, bounds.size / 2f);
		ScreenShake.instance.HitSpaceshipGlobal(hitPosition);
		return false;
	}

	public override void OnHitBomb(Vector3 hitDirection, int damage)
	{
		// A bomb hit is placed half a unit from the centre toward hitDirection, at this object's
		// own height.
		OnHit((c.bounds.center + hitDirection * 0.5f).WithY(base.transform.position.y), damage);
	}

	public void OnParentEnemyForcefieldDestroyed()
	{
		materialBlock.SetFloat("_AlphaClip", 1f);
		UpdateVisibilityState();
	}
}
