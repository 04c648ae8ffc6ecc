/*
 * Tripwire enemy variants. The type picks whether it is static, which decides its targeting.
 * Static tripwires and ones with a spawner target fixed transforms, and the others track the
 * nearest bullet and fall back to the ship. Renderer materials are cached on first use, and on the
 * Switch platform LOD distances can be taken from an override group.
 */
using UnityEngine;

public class EnemyTripwire : Enemy
{
	/// <summary>
	/// The child weapon is looked up again on each access.
	/// </summary>
	public TripwireWeapon Weapon => GetComponentInChildren<TripwireWeapon>();

	public enum TripwireType
	{
		/// <summary>
		/// The enum values are spaced by ten rather than numbered in sequence.
		/// </summary>
		Standard = 0,
		Big = 10,
		Prime = 20,
		Turbo = 30,
		Boss = 40
	}

	public TripwireType m_tripwireType = TripwireType.Prime;

	public Color primeColor;

	public Color primeColorBase;

	public Color bossColor;

	public Color bossColorBase;

	public const float BIG_TRIPWIRE_SCALE = 1.333f;

	public bool forceTripwireDynamic;

	public Renderer[] tripRenderers;

	public Material[] _tripMats;

	public Material[] _tripOutlineMats;

	public CapsuleCollider capCollider;

	public Material[] TripMats
	{
		get
		{
			// Built once from the renderers assigned at that moment. Reading Renderer.material
			// gives each renderer its own material instance.
			if (_tripMats == null)
			{
				_tripMats = new Material[tripRenderers.Length];
				for (int i = 0; i < _tripMats.Length; i++)
				{
					_tripMats[i] = tripRenderers[i].material;
				}
			}
			return _tripMats;
		}
	}

	public Material[] TripOutlineMats
	{
		get
		{
			if (_tripOutlineMats == null)
			{
				_tripOutlineMats = new Material[0];
			}
			return _tripOutlineMats;
		}
	}

	public TripwireType GetTripwireType()
	{
		return m_tripwireType;
	}

	public void SetTripwireType(TripwireType tType)
	{
		m_tripwireType = tType;
		// Prime and Boss are static; Standard, Big and Turbo are not.
		switch (m_tripwireType)
		{
		case TripwireType.Standard:
			isStatic = false;
			break;
		case TripwireType.Big:
			isStatic = false;
			break;
		case TripwireType.Prime:
			isStatic = true;
			break;
		case TripwireType.Turbo:
			isStatic = false;
			break;
		case TripwireType.Boss:
			isStatic = true;
			break;
		}
	}

	public void SetDynamic(bool tripwireIsDynamic)
	{
		forceTripwireDynamic = tripwireIsDynamic;
	}

	public override Transform SearchForTarget()
	{
		Transform result = null;
		// An EnemySpawner on this same object takes priority and supplies its follow transform.
		// After that, static tripwires lock onto the ship, and the rest chase the nearest bullet
		// or the ship when no bullet is found.
		if (GetComponent<EnemySpawner>() != null)
		{
			result = m_spawner.followTransformOnSpawn;
		}
		else if (isStatic)
		{
			result = Singleton<ShipManager>.Instance.GetShipTransform();
		}
		else
		{
			Bullet nearestBullet = BulletCache.GetNearestBullet(this);
			if (nearestBullet != null)
			{
				result = nearestBullet.transform;
			}
			else
			{
				result = Singleton<ShipManager>.Instance.GetShipTransform();
			}
		}
		return result;
	}

	public void SetLodTransitions(LODGroup tripWireOverrideLodGroup)
	{
		// Runs only on Switch and only with an override group. Bounds are recalculated before the
		// new distances are applied, which also take two-player mode into account.
		if (GameFlowManager.Singleton.Platform == UpdateManager.PlatformType.Switch && tripWireOverrideLodGroup != null)
		{
			GetComponent<LODGroup>().RecalculateBounds();
			LODGroup[] lodGroups = new LODGroup[1] { GetComponent<LODGroup>() };
			VisualLodManager.SetNewLodDistances(lodGroups, tripWireOverrideLodGroup.transform, GameFlowManager.Singleton.IsTwoPlayerMode);
		}
	}

	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		base.Die(damageSource);
	}
}
